using System;

using System.Collections.Generic;


using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Audio;

using Microsoft.Xna.Framework.Content;


using Microsoft.Xna.Framework.Graphics;

using Microsoft.Xna.Framework.Input;

using Microsoft.Xna.Framework.Media;




namespace ralroro

{
    public class MotorParticulas

    {

        private Random random;

        public Vector2 PosicionEmisor;

        public List<Particula> particulas;

        private Texture2D textura;

        public List<Vector2> pos = new List<Vector2>();

        public List<float> tam = new List<float>();

        public bool aleatorias=false;
        
        public bool Activo =true;// update de las partículas

        // Para las variables de que se activen después de cierto tiempo

        int tiempoAct = 800; //hasta qué tiempo vivirán las partículas

        int tiempopasado = 0; //tiempo pasado desde activación

        /// <summary>

        /// contructor oficial

        /// </summary>

        /// <param name="_textura"></param>

        /// <param name="posicion"></param>

        public MotorParticulas(Texture2D _textura, Vector2 posicion)

        {

            PosicionEmisor = posicion;

            textura = _textura;

            particulas = new List<Particula>();

            random = new Random();

        }




        /*Randoms de velocidad,dirección , velocidad de giro,

         *tamaño, vida y colores aleatorios 

         *de las partículas de los brotes

         */

        private Particula GenerarParticulasAleatorias()

        {

            Vector2 posicion = PosicionEmisor;

            // velocidad de -1 a 1, un vector

            Vector2 velocidad = new Vector2(

                                           1f * (float)(random.NextDouble() * 2 - 1),

                                           1f * (float)(random.NextDouble() * 2 - 1));

            // no usara angulo 

            float angulo = 0;



            //velocidad de giro aleatoria

            float anguloAngular = 0.1f * (float)(random.NextDouble() * 2 - 1);

            // tamaño aleatorio 

            float tamaño = (float)random.NextDouble();



            // time to live 

            int ttl = 200 + random.Next(40);



                return new Particula(textura, posicion, velocidad, angulo,
                    anguloAngular, Color.White, tamaño, ttl);

            
        }

        /// <summary>

        /// generación aleatoria de partículas con update y alcance del tiempo máximo

        /// </summary>
        public int Update(GameTime gameTime)
        {
            //Si está activo
            if (Activo)
            {
               
                tiempopasado += gameTime.ElapsedGameTime.Milliseconds;
                //Si el tiempo pasado es inferior al tiempo actual máximo (800)

                if (tiempopasado < tiempoAct)
                {





                    int total = 5;


                    for (int i = 0; i < total; i++)

                    {


                        particulas.Add(GenerarParticulasAleatorias());


                    }

                    // update ParticulasAleatorias

                    for (int particula = 0; particula < particulas.Count; particula++)

                    {

                        particulas[particula].Update();

                        // if the time to live is 0 remove the particle

                        if (particulas[particula].TiempodeVida <= 0)

                        {

                            particulas.RemoveAt(particula);

                            particula--;

                        }

                    }



                    return 0;
                }
            //Si ha llegado al máximo, desactivamos la partícula y devolvemos un entero para poder
            //continuar con una acción
                else {
                    Activo = false;
                    return 1;
                }
            }

            return 0;

        }

      

        public void Draw(SpriteBatch spriteBatch)

        {
            //Dibujado de las partículas
            if (Activo)
            {
               


                for (int i = 0; i < particulas.Count; i++)

                {

                    particulas[i].Draw(spriteBatch);


                }
            }

        }

    }

}
