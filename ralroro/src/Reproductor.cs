/*
 * Plays a Video through a shared VideoPlayer a set number of times and draws its current frame
 * into a rectangle. Play is meant to be called on every update: each time it finds the player
 * stopped, it starts the video again until the count is used up. Then it sets activo to false, and
 * from that point Dibujar draws nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace ralroro
{
    public class Reproductor
    {
        protected Texture2D textura;
        public VideoPlayer reproductor;
        protected Video video;
        protected int reproducciones;
        protected int reproducciones_suma = 0;
        public bool activo = true;
        public Reproductor(VideoPlayer reproductor, Video video, int reproducciones)
        {
            this.video = video;
            this.reproducciones = reproducciones;
            this.reproductor = reproductor;
        }
        /// <summary>
        /// Returns false only on the call that starts a playback, and true otherwise. With
        /// reproducciones = 2, the first two times the player is found stopped, the video starts
        /// and reproducciones_suma becomes 1 and then 2. The third time, the check 2 &lt; 2 fails,
        /// reproducciones_suma becomes 3 and activo is turned off.
        /// </summary>
        public virtual bool Play()
        {
            if (!activo)
                return true;

            if (reproductor.State == MediaState.Stopped)
                if (reproducciones_suma++ < reproducciones)
                {
                    reproductor.IsLooped = false;
                    reproductor.Play(video);
                    return false;
                }

            if (reproductor.State == MediaState.Stopped && reproducciones_suma >= reproducciones)
            {
                activo = false;   // reproduccion terminada
                return true;
            }
            else
                return true; // sigue reproducciendo

        }
        /// <summary>
        /// Opens and closes its own Begin/End, so it must be called while the passed SpriteBatch is
        /// not already begun. While the player is stopped, it redraws the last frame it fetched.
        /// </summary>
        public virtual void Dibujar(SpriteBatch SpriteBatch, Rectangle area)
        {
            if (activo)
            {
                if (!(reproductor.State == MediaState.Stopped))
                    textura = reproductor.GetTexture();

                if (textura != null)
                {
                    SpriteBatch.Begin();
                    SpriteBatch.Draw(textura, area, Color.White);
                    SpriteBatch.End();
                }
            }

        }

    }
}
