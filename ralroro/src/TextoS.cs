/*
 * Holds one piece of on-screen text that either stays forever or, for tiempoActivo milliseconds,
 * spins or grows a little on each update before switching itself off. Update advances the timer
 * and the effect, and Draw renders only while Activo is true.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace ralroro
{
    public class TextoS
    {



        public int tiempoTranscurrido = 0, tiempoActivo;
        public string Texto;
        public Vector2 Posicion;
        public int Tipo;
        public SpriteFont Escribir;
        public Color TextColor;
        public float Rotacion;
        public float Escala;
        public bool Activo;

        public TextoS(SpriteFont escribir, string texto, Vector2 posicion, Color textcolor, float escala, float rotacion, int tipo, int tiempoactivo)
        {
            Escribir = escribir;
            Texto = texto;
            Posicion = posicion;
            TextColor = textcolor;
            Escala = escala;
            Rotacion = rotacion;
            Tipo = tipo;
            tiempoActivo = tiempoactivo;
            Activo = true;


        }

        /// <summary>
        /// Returns 0 for Tipo 0, which never expires. Other types return Tipo while the elapsed
        /// time is under tiempoActivo, and return -1 once it runs out or the text is inactive.
        /// Rotation or scale grows by 0.005 per call, not per millisecond, so the speed of the
        /// effect follows the frame rate. Any other Tipo just waits out the timer.
        /// </summary>
        public int Update(GameTime gametime)
        {
            if (Activo)
            {
                tiempoTranscurrido += gametime.ElapsedGameTime.Milliseconds;
                if (Tipo == 0)
                    return 0;
                if (tiempoTranscurrido < tiempoActivo)
                {
                    switch (Tipo)
                    {
                        case 1: Rotacion += .005f; break;
                        case 2: Escala += .005f; break;
                    }

                    return Tipo;
                }
                Activo = false;

            }
            return -1;
        }

        /// <summary>
        /// Origin is Vector2.Zero, so rotation and scaling pivot on the top-left corner of the text
        /// at Posicion.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (Activo)
                spriteBatch.DrawString(Escribir, Texto, Posicion, TextColor, Rotacion, Vector2.Zero, Escala, SpriteEffects.None, 0);
        }

    }

}
