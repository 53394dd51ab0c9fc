/*
 * Moves a particle by a fixed velocity and spin on each Update while its lifetime counts down by
 * one, and keeps Bound, an unrotated box around the scaled texture, centered on Posicion; the
 * constructor and Update both end in Reacomodar, so Bound matches the position after construction
 * and after each Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ralroro
{
    public class Particula
    {
        private Texture2D textura;
        public Vector2 Posicion;
        private Vector2 velocidad;
        private float angulo;
        private float anguloAngular;
        private Color color;
        private float tamaño;
        public int TiempodeVida;
        public BoundingBox Bound;

        public Particula(Texture2D _textura, Vector2 posicion, Vector2 _velocidad, float _angulo,
            float _anguloAngular, Color _color, float _tamaño, int ttl)
        {
            textura = _textura;
            Posicion = posicion;
            velocidad = _velocidad;
            angulo = _angulo;
            anguloAngular = _anguloAngular;
            color = _color;
            tamaño = _tamaño;
            TiempodeVida = ttl;
            Reacomodar();
        }

        //mueve, gira y envejece la partícula
        public void Update()
        {
            TiempodeVida--;
            Posicion += velocidad;
            angulo += anguloAngular;
            Reacomodar();
        }

        //la caja de colisión cubre la textura escalada, centrada en la posición
        private void Reacomodar()
        {
            // Half the scaled size: a 32 by 32 texture at tamaño 0.5 gives (8, 8), so at (101, 99)
            // the box runs from (93, 91) to (109, 107), with z 0.
            Vector2 mitad = new Vector2(textura.Width, textura.Height) * tamaño / 2;
            Bound = new BoundingBox(new Vector3(Posicion - mitad, 0), new Vector3(Posicion + mitad, 0));
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(textura, Posicion, null, color, angulo,
                new Vector2(textura.Width / 2, textura.Height / 2), tamaño, SpriteEffects.None, 0);
        }
    }
}
