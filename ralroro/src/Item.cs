/*
 * A map pickup with a texture, a numeric Tipo and a collision box in screen coordinates. Escape
 * shifts Posicion as the camera scrolls and then calls Reacomodar and Update so that the box
 * follows the shift.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ralroro
{
    public class Item
    {

        public Texture2D Textura;
        public int Tipo;
        public Vector2 Posicion;
        public BoundingBox bound;
        public float iscala = 1;
        public Item(Texture2D textura, Vector2 posicion, int tipo)
        {
            Posicion = posicion;
            Textura = textura;
            Tipo = tipo;
            // The pickup box is inset: at (0,0) it spans (10,10) to (35,25), 25 by 15 inside the
            // 40 by 30 drawn area, and it ignores iscala.
            Vector3 bmin = new Vector3(Posicion.X+10, Posicion.Y+10, 0);
            Vector3 bmax = new Vector3(Posicion.X+35, Posicion.Y + 25, 0);
            bound = new BoundingBox(bmin, bmax);
        }

        public void Update()
        {
            Vector3 bmin = new Vector3(Posicion.X + 10, Posicion.Y + 10, 0);
            Vector3 bmax = new Vector3(Posicion.X + 35, Posicion.Y + 25, 0);
            bound = new BoundingBox(bmin, bmax);
        }

        
        public void Draw(SpriteBatch spriteBatch)
        {
            // Drawn stretched to 40 by 30 times iscala, whatever the texture size.
            spriteBatch.Draw(Textura,new Rectangle((int)Posicion.X, (int)Posicion.Y, (int)(40*iscala), (int)(30 * iscala)), Color.White);
        }
        public void Reacomodar()
        {
            // A looser box 5 pixels in from the scaled 40 by 30 area: at (0,0) with iscala 1 it
            // spans (5,5) to (35,25), until Update replaces it with the fixed inset box.
            this.bound.Max = new Vector3(this.Posicion.X + 40*iscala - 5, this.Posicion.Y + 30*iscala - 5, 0);
            this.bound.Min = new Vector3(this.Posicion.X + 5, this.Posicion.Y + 5, 0);
        }
    }
}
