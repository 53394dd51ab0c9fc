/*
 * A DrawableGameComponent that draws a grid of NumXTiles by NumYTiles cells from a list of layers,
 * each cut from its own TileSheet. Setting the camera position, zoom or tile scale only raises
 * visibilidadCambiada. The next Draw then recomputes the visible cell range from tamanoPantalla,
 * so tamanoPantalla must be set before the first Draw. Draw uses the SpriteBatch taken from
 * Game.Services without calling Begin or End, so the game must register it and wrap this
 * component's Draw in Begin/End. The remaining methods convert between pixel positions and cell
 * indices.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace ralroro
{
    /// <summary>
    /// Un mapa implementado en capas
    /// </summary>
    public class TileMap:DrawableGameComponent
    {

        public List<TileMapLayer> tileMapLayers = new List<TileMapLayer>();
        //Podriamos tener tantas tiles como queramos, que te permita capas
        private int numXTiles;
        public int NumXTiles
        {
            get { return numXTiles; }
            set { numXTiles = value; }
        }
        private int numYTiles;
        public int NumYTiles
        {
            get { return numYTiles; }
            set { numYTiles = value; }
        }
        private int anchoCelda;
        public int AnchoCelda
        {
            get { return anchoCelda; }
            set { anchoCelda = value; }
        }
        private int altoCelda;
        public int AltoCelda
        {
            get { return altoCelda; }
            set { altoCelda = value; }
        }
        /// <summary>
        /// When true, Draw tints red every drawn cell whose Colision is set.
        /// </summary>
        public bool debug = false;

        SpriteBatch spriteBatch;
        GraphicsDeviceManager graficos;
        Vector2 posicionCamara;
        public Vector2 tamanoPantalla;
        /// <summary>
        /// min and max bound the visible cells, with min inclusive and max exclusive, and
        /// obtenerVisibilidad keeps both within 0..NumXTiles and 0..NumYTiles.
        /// </summary>
        Point min;
        Point max;
        bool visibilidadCambiada;
        float zoom;
        Vector2 escala;


        public TileMap(Game game, int tileAncho, int tileAlto, int numXTiles, int numYTiles) : base(game){ //Instanciamos la base
            //Esto es para sacar la instacia de SpriteBatch y GraphicsDevice, y poder dibujar en este comopnente
            spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));
            // Both services are cast without a check. If no SpriteBatch was registered,
            // spriteBatch stays null and Draw throws on the first non-empty visible cell.
            graficos = (GraphicsDeviceManager)Game.Services.GetService(typeof(GraphicsDeviceManager));

            NumXTiles = numXTiles;
            NumYTiles = numYTiles;
            AnchoCelda = tileAncho;
            AltoCelda = tileAlto;
            // PosicionCamara goes through its setter, which raises visibilidadCambiada so the
            // first Draw computes min and max. escala and zoom are written to their fields
            // directly.
            PosicionCamara = Vector2.Zero;
            escala = Vector2.One;
            zoom = 1f;
        }
        //ESTO ES PARA MANEJAR LAS POSICiONES PARA EL JUEGO EN 2D
        #region Posicion, zoom y escala de la camara

        public Vector2 PosicionCamara {
            get {
                return posicionCamara;
            }
            // The camera is in unscaled world pixels, as Camara2D gives it: Draw subtracts it from
            // unscaled tile positions and scales the difference by EscalaTile and zoom.
            set {
                posicionCamara = value;
                visibilidadCambiada = true;
            }
        }
        /// <summary>
        /// A ZoomCamara of 2 halves the screen span used to find visible cells and doubles each
        /// tile's drawn size.
        /// </summary>
        public float ZoomCamara {
            get {
                return zoom;
            }
            set {
                zoom = value;
                visibilidadCambiada = true;
            }
        }
        public Vector2 EscalaTile {
            get {
                return escala;
            }
            set {
                escala = value;
                visibilidadCambiada = true;
            }
        }
        /// <summary>
        /// Draw walks the layers in the order they were added here.
        /// </summary>
        public void agregarCapa(TileMapLayer capa)
        {
            tileMapLayers.Add(capa);
        }
        public override void Initialize() {
            base.Initialize();
        }
        public override void Update(GameTime gameTime) {
            base.Update(gameTime);
        }


        #endregion

        #region Logica para pasar Grilla <-> Pixeles

        /// <summary>
        /// Con esta se obtiene lo que se puede ver, rapido este, que es lo que se hace aqui
        /// </summary>
        private void obtenerVisibilidad() {
            //Estas serian las esquinas de la limagen visible, y luego se le restaria deinmediato el tamaño de a pantalla
            min.X = GetSquareByPixelX((int)posicionCamara.X);
            // Example: AnchoCelda 32, camera X 100, tamanoPantalla.X 800, zoom 2 and escala 1 give
            // min.X = 100/32 = 3 and max.X = (100 + 400)/32 + 1 = 16. The +1 covers the partly
            // shown cell at the far edge, since max is exclusive. Cells are drawn escala * zoom
            // times their size, so the screen spans tamanoPantalla / (zoom * escala) pixels.
            max.X = GetSquareByPixelX((int)posicionCamara.X + (int)(tamanoPantalla.X / (zoom * escala.X))) + 1;
            min.Y = GetSquareByPixelY((int)posicionCamara.Y);
            max.Y = GetSquareByPixelY((int)posicionCamara.Y + (int)(tamanoPantalla.Y / (zoom * escala.Y))) + 1; //entre zoom para hacer el efecto de zoom, y que se dibujen menos fichas, devridamente escaladas
            
            // Clamping to the cell count rather than count - 1 matches the exclusive max. It also
            // keeps a negative camera, or a view past the map's edge, from indexing outside the
            // layer arrays.
            min.X = (int)MathHelper.Clamp(min.X, 0, NumXTiles);
            min.Y = (int)MathHelper.Clamp(min.Y, 0, NumYTiles);
            max.X = (int)MathHelper.Clamp(max.X, 0, NumXTiles);
            max.Y = (int)MathHelper.Clamp(max.Y, 0, NumYTiles);            
        }

    

        /// <summary>
        /// Devuelve la columna correspondiente a la posicion x que se pasa
        /// </summary>
        /// <param name="pixelX">La posicion del eje x en la pantalla</param>
        /// <returns></returns>
        public int GetSquareByPixelX(int pixelX) { //Me devuelve el indice de la fila o columna al que se enceuntra el x
            // Integer division truncates toward zero. With AnchoCelda 32, pixel 70 gives column 2,
            // and every pixel from -31 to 31 gives column 0. An AnchoCelda of 0 throws
            // DivideByZeroException.
            return pixelX / AnchoCelda;
        }

        /// <summary>
        /// Devuelve la fila correspondiente a la posicion Y que se recibe
        /// </summary>
        /// <param name="pixelY">La posicion del eje y en la pantalla</param>
        /// <returns></returns>
        public int GetSquareByPixelY(int pixelY) {
            return pixelY / AltoCelda;
        }
        /// <summary>
        /// Devuelve el indice (en el mapa) de la casilla correspondiente a la posicicion en la pantalla
        /// </summary>
        /// <param name="pixelLocation">Posicicion en la pantalla</param>
        /// <returns></returns>
        public Vector2 GetSquareAtPixel(Vector2 pixelLocation) {
            // Each component is truncated to int before the division, and the indices come back as
            // floats.
            return new Vector2(GetSquareByPixelX((int)pixelLocation.X), GetSquareByPixelY((int)pixelLocation.Y));
        }

        /// <summary>
        /// Devuelve el centro de la casilla que le corresponde al indice recibido
        /// </summary>
        /// <param name="squareX">indice de la columan</param>
        /// <param name="squareY">indice de la fila</param>
        /// <returns>Un vector con la coordenada de la casilla</returns>
        public Vector2 GetSquareCenter(int squareX, int squareY) {
            // Example: squareX 2 with AnchoCelda 32 gives 64 + 16 = 80. The half cell is integer
            // division, so an odd width of 33 centres at 16 past the cell's left edge.
            return new Vector2((squareX * AnchoCelda) + (AnchoCelda / 2),
                               ((squareY * AltoCelda) + (AltoCelda / 2)));
        }
        /// <summary>
        /// Devuelve el centro de la casilla que le corresponde al indice recibido en forma de Vector2 recibido
        /// </summary>
        /// <param name="square">Indice de la fila y columan respectiva</param>
        /// <returns>Un vector con la coordenada de la casilla</returns>
        public Vector2 GetSquareCenter(Vector2 square) {
            return GetSquareCenter((int)square.X, (int)square.Y);
        }

        /// <summary>
        /// Devuelve un rectangulo el cual tendra la posicion en la pantalla de la casilla con los indices x,y recibidos
        /// </summary>
        /// <param name="x">el indice de la columna</param>
        /// <param name="y">el indice de la fila</param>
        /// <returns>El rectangulo correspondiente</returns>
        public Rectangle SquareWorldRectangle(int x, int y) {
            // Unscaled world pixels: camera, zoom and EscalaTile are all ignored.
            return new Rectangle(x * AnchoCelda, y * AltoCelda, AnchoCelda, AltoCelda);
        }
        /// <summary>
        /// Devuelve un rectangulo el cual tendra la posicion en la pantalla de la casilla con los indices recibidos en forma de vector (x,y)
        /// </summary>
        /// <param name="square">Los indices de la fila y columna respectiva</param>
        /// <returns>El rectangulo correspondiente</returns>
        public Rectangle SquareWorldRectangle(Vector2 square) { return SquareWorldRectangle((int)square.X, (int)square.Y); }
        public Rectangle SquareScreenRectangle(int x, int y) {
            // Converted by Camara2D.WorldToScreen rather than by this map's own PosicionCamara,
            // ZoomCamara and EscalaTile fields.
            return Camara2D.WorldToScreen(SquareWorldRectangle(x, y));
        }
        public Rectangle SquareScreenRectangle(Vector2 square) { return SquareScreenRectangle((int)square.X, (int)square.Y); }

        #endregion



        #region Dibujado
        /// <summary>
        /// The visible range is recomputed only when a camera setter has run since the last Draw.
        /// </summary>
        public override void Draw(GameTime gameTime) {
            #region Comentarios?
         if (visibilidadCambiada) {
                obtenerVisibilidad();
                visibilidadCambiada = false;
            }

            Rectangle fuente = new Rectangle();
            Vector2 finalEscala = Vector2.One;

            foreach (TileMapLayer capa in tileMapLayers) {
                if (capa.Activo) { 

                // Every layer must be at least NumXTiles by NumYTiles, because these loops reach
                // max.X - 1 and max.Y - 1 after clamping to those counts.
                for (int sqrX = min.X; sqrX < max.X; sqrX++) {
                    for (int sqrY = min.Y; sqrY < max.Y; sqrY++) {
                        Tile tile = capa.obtenerTile(sqrX, sqrY);
                        // Cells of Tipo 0 are never drawn and never looked up in the sheet.
                        if (tile.Tipo != 0) { //Para que ignore la transparencia

                            //Esto es para sacar la posicion en le sprite y en si de la casilla
                            Vector2 ubicacion = Vector2.Zero;
                            ubicacion.X = sqrX * AnchoCelda;
                            ubicacion.Y = sqrY * AltoCelda;

                            // ubicacion becomes camera minus the tile position and is
                            // passed as the sprite origin with position zero. SpriteBatch scales
                            // the offset from the origin, so the tile's top-left lands at (tile
                            // position - camera) * escala * zoom. Example: column 3,
                            // AnchoCelda 32, escala 1, camera X 64 and zoom 2 give ubicacion.X =
                            // 64 - 96 = -32 and screen X = 32 * 2 = 64, and the tile is drawn 64
                            // pixels wide.
                            Vector2.Subtract(ref posicionCamara, ref ubicacion, out ubicacion); //Se esta restando la posicion de la posicion de la camara, para que el juego arranque c on la casilla que se encuentra en ese indice
                            // finalEscala is the same for every cell, and it scales both the
                            // tile's size and its offset from the camera.
                            Vector2.Multiply(ref escala, zoom, out finalEscala);

                            //Esto aqui es pra obtener el rectangulo de la casilla en específico y pasarselo al renderizado
                            capa.sheet.obtenerRectangulo(ref tile, out fuente);

                           // White draws the tile unchanged; Red multiplies the texture colour in
                           // debug mode.
                           var color = Color.White;
                            if (debug) {//Esto es para ver que estya ocurriendo por dentro, como se estan leyendo las fichas
                                if (tile.Colision) {
                                    color = Color.Red;
                                }
                        }

                            // Rotation and layer depth are 0, so how the layers stack depends on
                            // the sort mode the caller chose in Begin.
                            spriteBatch.Draw(capa.sheet.Textura, Vector2.Zero, fuente, color, 0, ubicacion, finalEscala, SpriteEffects.None, 0);
                        }
                    }
                }
            }
            }
            #endregion
        }
        #endregion

        #region Show and Hide
        /// <summary>
        /// Visible controls whether the Game calls Draw and Enabled whether it calls Update, so
        /// Show and Hide always switch both together.
        /// </summary>
        public virtual void Show() {
            Visible = true;
            Enabled = true;
        }
        public virtual void Hide() {
            Visible = false;
            Enabled = false;
        }
        #endregion
    }
}
