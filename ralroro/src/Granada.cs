/*
 * Moves a thrown projectile by Direction times Speed on each Update call until a caller sets
 * explotada. After that, Update and Draw pass through to the MotorParticulas explosion built at
 * construction. While flying, Update returns 0, adds elapsed milliseconds to TotalActiveTime and
 * keeps Bound over the texture at the current position. Once exploded, it returns whatever the
 * particle engine's Update returns.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace ralroro
{
    public class Granada
    {
        public Vector2 Posicion;//Es la posicion del proyectil en la clase
        Texture2D texture;//Recoge la textura
        Vector2 direction;//recoge la dirección hacia donde vaa
        float speed;//recoge la velocidad del proyectil
        /// <summary>
        /// activeTime is the lifetime given to the constructor; totalActiveTime starts at 0 and
        /// gains the elapsed milliseconds of each flying Update.
        /// </summary>
        int activeTime,
            totalActiveTime;
        public bool explotada=false;
        protected float rotacion;
        public BoundingBox Bound;
        public MotorParticulas Explosion;

        public Texture2D Textura { get { return texture; } set { texture = value; } }
        public Vector2 Direction { get { return direction; } set { direction = value; } }
        public float Speed { get { return speed; } set { speed = value; } }
        public int ActiveTime { get { return activeTime; } set { activeTime = value; } }
        public int TotalActiveTime { get { return totalActiveTime; } set { totalActiveTime = value; } }

        public Granada(Texture2D texture, Vector2 position, Vector2 direction, 
                        float speed, int activeTime,float _rotacion,Texture2D fire)
        {
            Textura = texture;
            Posicion = position;
            Direction = direction;
            Speed = speed;
            ActiveTime = activeTime;
            TotalActiveTime = 0;
            rotacion = _rotacion;
            // The first box covers the full texture, with Posicion as its top-left corner.
            Vector3 bmin = new Vector3(Posicion.X, Posicion.Y, 0);
            Vector3 bmax = new Vector3(Posicion.X + Textura.Width, Posicion.Y + Textura.Height, 0);
            Bound = new BoundingBox(bmin, bmax);
            Explosion = new MotorParticulas(fire, Posicion);
        }

        public int Update(GameTime gameTime)
        {
            //Actualiza la posicion en la que se encuentra el proyectil 

            if (!explotada)
            {
                // Movement is per call, not per second: direction (1,0) with speed 4 moves 4
                // pixels on every Update.
                Posicion += Direction * Speed;
                TotalActiveTime += gameTime.ElapsedGameTime.Milliseconds;
                Bound.Min = new Vector3(Posicion.X, Posicion.Y, 0);
                Bound.Max = new Vector3(Posicion.X + Textura.Width, Posicion.Y + Textura.Height, 0);
            }
            else
                return Explosion.Update(gameTime);
            return 0;
        }
        
        public void Draw(SpriteBatch spriteBatch)
        {
            if (!explotada)
                spriteBatch.Draw(Textura, Posicion, null, Color.White, rotacion, new Vector2(Textura.Width/2,Textura.Height/2),1, SpriteEffects.None, 0);
            else
                Explosion.Draw(spriteBatch);
        }
        public void Reacomodar()
        {
            // Shrinks the box by 5 pixels on every side: a 20 by 20 texture at (0,0) gives (5,5)
            // to (15,15), until the next flying Update restores the full box.
            this.Bound.Max = new Vector3(this.Posicion.X + this.Textura.Width - 5, this.Posicion.Y + this.Textura.Height - 5, 0);
            this.Bound.Min = new Vector3(this.Posicion.X + 5, this.Posicion.Y + 5, 0);
        }
    }
}
