/*
 * An enemy built on Personajes with a horizontal strip of animation frames, reacting to
 * collisions. Bullets take health and can kill it, particles kill it outright, a grenade overlap
 * is only reported, and other characters and items are ignored.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace ralroro
{
    public class Zombie:Personajes
    {
        public Zombie(Game game, Vector2 tamano, Vector2 posicion, string zombie, int cantFrames, int salud, int objt):base(game, tamano, posicion, salud){
            target = objt;
            Activo = true;
            Animado = true;
            NombreImagen = zombie;
            // Frames sit side by side in one row: with tamano.X 32 and 3 frames, the source
            // rectangles start at x 0, 32 and 64.
            for (int i = 0; i < cantFrames; i++) {
                adicionarFrame(new Rectangle((int)tamano.X * i, 0, (int)tamano.X, (int)tamano.Y));
            }
            LoadContent();
        }
        public override bool Colision(Personajes otro)
        {
            return false;
        }

        /// <summary>
        /// Returns 0 when the hit kills it, 1 for a hit that leaves Salud above 0, and 2 for no
        /// overlap. Every call sets player one's gamepad vibration, full on a hit and off on a
        /// miss, so when several bullets are tested in one frame, the last one decides.
        /// </summary>
        public override int Colision2(Bala otro)
        {
            if (Bound.Intersects(otro.Bound))
            {
                GamePad.SetVibration(PlayerIndex.One, 1, 1);
                Salud -= dano;
                if (Salud <= 0)
                {
                    Morir();
                    return 0;
                }
                else
                    return 1;
            }
            else
            {
                GamePad.SetVibration(PlayerIndex.One, 0, 0);
                return 2;
            }
        }
        public override int Colision3(Item otro)
        {
            return 0;
        }
        public override bool Colision4(Granada otro)
        {
           
            if (Bound.Intersects(otro.Bound))
            {
                return true;
            }
            else
                return false;
        }
        public override bool Colision5(Particula otro)
        {
            if (Bound.Intersects(otro.Bound)){
                Morir();
                return true;
            }
            else
                return false;
        }

    }
}
