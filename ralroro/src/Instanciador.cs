/*
 * Plays a horizontal strip animation at a fixed spot while carrying a Zombie or an Item, pinning
 * the carried object at posicion minus half of Centro on every update. The zombie constructor
 * steps frames every 0.3 s, and its Update loops forever, returning true whenever the last frame
 * is showing. The item constructor uses 0.2 s, and its two-argument Update stops on the last
 * frame. Each constructor sets only one of ainstanciar and item, so the matching Update overload
 * must be called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ralroro
{
    public class Instanciador
    {
        public Vector2 posicion;
        Texture2D textura;
        int cuadros;
        Vector2 tamano;
        int actual = 0;//frame actual
        float tiempoParaActualFrame = 0;
        /// <summary>
        /// Both constructors replace this 0.45 default.
        /// </summary>
        public float TiempoFrame = 0.45f;
        public Zombie ainstanciar;
        public Vector2 Centro;
        public Item item;


        public Instanciador(Texture2D _textura,Vector2 _tamano,int _cuadros,Vector2 _posicion,Zombie _zombie)
        {
            Centro = Vector2.Zero;
            posicion = _posicion;
            textura = _textura;
            cuadros = _cuadros;
            tamano = _tamano;
            ainstanciar = _zombie;
            TiempoFrame = 0.3f;
        }
        public Instanciador(Texture2D _textura, Vector2 _tamano, int _cuadros, Vector2 _posicion, Item _item)
        {
            Centro = Vector2.Zero;
            posicion = _posicion;
            textura = _textura;
            cuadros = _cuadros;
            tamano = _tamano;
            item = _item;
            TiempoFrame = 0.2f;
        }
        public bool Update(GameTime g)
        {
            float timeElapsed = (float)g.ElapsedGameTime.TotalSeconds;
            tiempoParaActualFrame += timeElapsed;

            if (tiempoParaActualFrame >= TiempoFrame)
            {
                // Wraps to frame 0 after the last one; the timer resets to zero, dropping any time
                // past TiempoFrame.
                actual = (actual + 1) % cuadros;
                tiempoParaActualFrame = 0;
            }
            ainstanciar.Posicion = posicion-Centro/2;
            return actual == cuadros-1;
        }
        public bool Update(GameTime g,bool a)
        {
            float timeElapsed = (float)g.ElapsedGameTime.TotalSeconds;
            tiempoParaActualFrame += timeElapsed;
            // Once the last frame is reached, frames stop advancing, so this overload keeps
            // returning true.
            if (actual != cuadros - 1)
                if (tiempoParaActualFrame >= TiempoFrame)
                {
                    actual = (actual + 1) % cuadros;
                    tiempoParaActualFrame = 0;
                }
            item.Posicion = posicion-Centro/2;
            return actual == cuadros - 1;
        }
        public void Draw(SpriteBatch s)
        {
            // The source rectangle picks frame actual from a strip tamano.X wide. For tamano
            // (128,32) and 4 frames, frame 2 starts at x 64 and is 32 by 32; integer division
            // drops any remainder.
            s.Draw(textura, posicion ,new Rectangle((int)tamano.X / cuadros * actual, 0, (int)tamano.X / cuadros, (int)tamano.Y), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
        }

    }
}
