/*
 * Holds one global camera position and converts between world and screen coordinates by
 * subtracting or adding it. The world size comes from tile counts times tile size. The Posicion
 * setter clamps to that size, while MoverEjeX and MoverEjeY shift the position without clamping.
 * Moves raise a change flag that callers read through aCambiado and clear with reiniciarCambios.
 * TamanoPantalla and the tile values must be set before any clamping, since the bounds are
 * computed from them.
 */
using Microsoft.Xna.Framework;

namespace ralroro
{
    public static class Camara2D
    {

        static public Vector2 posicion = Vector2.Zero;
        private static Vector2 _tamPantalla;
        static private bool camaraCambiada = false;


        static public Vector2 Posicion
        {
            get { return posicion; }
            set
            {

                // The comparison uses the unclamped value, so a value that clamps back to the
                // current position still raises the flag.
                if (posicion != value)
                {
                    camaraCambiada = true;
                    // Example: 50 tiles of 32 pixels give a 1600-wide world; with a 1280-wide
                    // screen, X ends up in 0..320.
                    posicion = new Vector2(MathHelper.Clamp(value.X, rectMundo.X, rectMundo.Width -
                        TamanoPantalla.X), MathHelper.Clamp(value.Y, rectMundo.Y, rectMundo.Height -
                        TamanoPantalla.Y));

                }
            }
        }

        /// <summary>
        /// Stays true until reiniciarCambios is called, so a consumer can read it once per frame
        /// and then reset it.
        /// </summary>
        public static bool aCambiado
        {
            get { return camaraCambiada; }
        }

        public static void reiniciarCambios()
        {
            camaraCambiada = false;
        }
        //mis nuevas propiedades para mis calculos:
        public static Vector2 TamanoPantalla
        {
            get { return _tamPantalla; }
            set { _tamPantalla = value; }
        }
        static int _numXTiles;
        public static int numXTiles
        {
            get { return _numXTiles; }
            set { _numXTiles = value; }
        }
        public static int numYTiles
        {
            get { return _numYTiles; }
            set { _numYTiles = value; }
        }
        public static int anchoTile
        {
            get { return _anchoTile; }
            set { _anchoTile = value; }
        }
        public static int altoTile
        {
            get { return _altoTile; }
            set { _altoTile = value; }
        }



        static int _numYTiles;
        static int _altoTile;
        static int _anchoTile;
        //una nueva camara que transforma puntos de coordenadas del mundo a screen y viceversa.
        public static Rectangle rectMundo
        {
            // Always anchored at the origin; its size is recomputed on each access.
            get { return new Rectangle(0, 0, numXTiles * anchoTile, numYTiles * altoTile); }
        }

        public static void VisionCamera()
        {
            // Clamps the field into the range from the screen size to the world size minus twice
            // the screen size. With 200 tiles of 32 pixels and a 1280-wide screen, X stays within
            // 1280..3840.
            posicion.X = MathHelper.Clamp(Posicion.X, TamanoPantalla.X, anchoTile * numXTiles - TamanoPantalla.X * 2);
            posicion.Y = MathHelper.Clamp(Posicion.Y, TamanoPantalla.Y, altoTile * numYTiles - TamanoPantalla.Y * 2);
        }

        public static Vector2 WorldToScreen(Vector2 point)
        {
            return point - posicion;
        }

        public static Rectangle WorldToScreen(Rectangle rectangle)
        {
            // The position is truncated to int before offsetting; the size is unchanged.
            return new Rectangle(rectangle.Left - (int)posicion.X, rectangle.Top - (int)posicion.Y, rectangle.Width, rectangle.Height);
        }

        public static Vector2 ScreenToWorld(Vector2 screenLocation)
        {
            return screenLocation + posicion;
        }

        public static Rectangle ScreenToWorld(Rectangle screenRectangle)
        {
            return new Rectangle(screenRectangle.Left + (int)posicion.X, screenRectangle.Top + (int)posicion.Y, screenRectangle.Width, screenRectangle.Height);
        }
        public static void MoverEjeX(float distancia)
        {
            // A zero distance leaves the flag untouched, and no clamping is applied here.
            if (distancia != 0)
            {
                posicion.X += distancia;
                camaraCambiada = true;
            }
        }
        public static void MoverEjeY(float distancia)
        {
            if (distancia != 0)
            {
                posicion.Y += distancia;
                camaraCambiada = true;
            }
        }


    }
}
