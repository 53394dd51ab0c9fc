/*
 * Models a projectile that moves by a fixed step on each update and tracks how long it has
 * existed. It also keeps an axis-aligned box for collision tests. The constructor sets the state
 * and the first box, Update moves the projectile and refreshes the box, and Draw renders the
 * rotated sprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace ralroro
{
    public class Bala
    {
        public Texture2D Textura;
        public Vector2 Posicion;
        public Vector2 DPosicion;
        public Vector2 Direction;
        public float Speed;
        public int ActiveTime;
        public int TotalActiveTime;
        protected float rotacion;
        public BoundingBox Bound;
        private float Seno = 90;
        private float Coseno = 0;
        public float radio = 10;
        private int[,] R ={ {0,0,0}, 
                            {0,0,0},
                            {0,0,1} };
        //vector q define el centro d la bala
        public Vector2 Centro;

        /// <summary>
        /// The box spans from Posicion to Posicion plus the texture size, so Posicion is its
        /// top-left corner. Centro uses integer division, so a 15-pixel-wide texture gives 7.
        /// </summary>
        public Bala(Texture2D texture, Vector2 position, Vector2 direction, float speed, int activeTime, float _rotacion)
        {
            Vector3 P, L;
            Textura = texture;
            Posicion = position;
            Direction = direction;
            Speed = speed;
            ActiveTime = activeTime;
            TotalActiveTime = 0;
            rotacion = _rotacion;
            P = new Vector3(Posicion.X, Posicion.Y, 0);
            L = new Vector3(Posicion.X + Textura.Width, Posicion.Y + Textura.Height, 0);
            Bound = new BoundingBox(P, L);
            Centro = new Vector2(texture.Width / 2, texture.Height / 2);

        }

        /// <summary>
        /// Movement happens per call, not per elapsed time: Direction (1,0) with Speed 4 moves 4
        /// pixels on every update. TotalActiveTime adds the elapsed milliseconds. The method
        /// returns 0 in every case.
        /// </summary>
        public int Update(GameTime gameTime)
        {
            Posicion += Direction * Speed;
            Seno += 1;
            Coseno += 1;
            TotalActiveTime += gameTime.ElapsedGameTime.Milliseconds;
            Bound.Min = new Vector3(Posicion.X, Posicion.Y, 0);
            Bound.Max = new Vector3(Posicion.X + Textura.Width, Posicion.Y + Textura.Height, 0);
            // Seno cycles through 90..450 and Coseno through 0..359, each stepping by one per
            // update.
            if (Seno > (90f + 360f))
                Seno = 90;
            if (Coseno > (0f + 359f))
                Coseno = 0;
            return 0;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // The origin is the texture center, so the sprite turns by rotacion about its middle
            // and is drawn at 1.5 scale.
            spriteBatch.Draw(Textura, Posicion, null, Color.White,rotacion,new Vector2(Textura.Width/2,Textura.Height/2), 1.5f, SpriteEffects.None, 1);
        }
    }
}
