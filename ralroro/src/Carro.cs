/*
 * A concrete vehicle whose sprite frames are cut from a horizontal strip and which resolves hits
 * against characters and items.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace ralroro
{
    public class Carro : Vehiculo
    {
        public Carro(Game game, Vector2 tamano, Vector2 posicion, string nombreImagen, int cantFrames, int vidas, int pnum)
            : base(game, tamano, posicion,vidas,pnum)
        {
            Activo = true;
            Animado = true;

            NombreImagen = nombreImagen;

            // Frame i starts at x = tamano.X * i; with a 64×32 size and 3 frames, the rectangles
            // start at x 0, 64 and 128.
            for (int i = 0; i < cantFrames; i++)
            {
                adicionarFrame(new Rectangle((int)tamano.X * i, 0, (int)tamano.X, (int)tamano.Y));
            }
            // Called here after NombreImagen is set, since loading only happens when a name is
            // present.
            LoadContent();
        }

        public override bool Colision(Personajes otro)
        {
            if (this.Bound.Intersects(otro.Bound))
            {                
                // Allows one hit per vulnerability window: herirse goes false and only returns to
                // true when the timer in Vehiculo.Draw reaches desangrar. When Salud runs out it
                // refills to the number of health textures and one life is lost; at zero lives
                // Tipo becomes 1. The method returns true on any overlap, even while the vehicle
                // cannot be hurt.
                if (herirse == true)
                {
                    if (Salud > 1)
                        Salud -= 1;
                    else
                    {
                        Salud = lstvidas.Count;
                        Vidas -= 1;
                        if (Vidas == 0)
                        {
                            Tipo = 1;
                        }
                    }
                    herirse = false;                    
                }
                return true;
            }
            else
                return false;
        }

        public override int Colision2(Item otro)
        {
            if (this.Bound.Intersects(otro.bound))
            {
                // Type 3 repairs one health point; types 3 and 4 return 100, and any other item or
                // no overlap gives -1.
                switch (otro.Tipo)
                {
                    case 3:
                        reparar();
                        return 100;

                    case 4:
                        return 100;
                }
            }
            return -1;
        }
    }
}
