using System;

using System.Collections.Generic;

using System.Linq; //Añadimos esta librería adicional para utilizar ToList




using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Audio;

using Microsoft.Xna.Framework.Content;


using Microsoft.Xna.Framework.Graphics;

using Microsoft.Xna.Framework.Input;

using Microsoft.Xna.Framework.Media;




namespace ralroro


{

    public class Menu


    {

        private List<String> itemsMenu; //cadena de opciones del menú

        private List<Vector2> posicionItems; //vector sobre la posición de cada opción


        private List<Vector2> posicionSub;// vector para el submenú 

        private List<double> escala;// para la escala del ítem en particular

        private List<double> escalasub;// para la escala del submenú en particular

 


        private Color noSeleccionado; //Color de fuente de las opciones sin seleccionar

        private Color seleccionado; //Color de fuente de la opción seleccionada

        private SpriteFont fuente; //Fuente utilizada del menú


        private static int MAX = 20; //Máximo número de items del menú

        private List<Vector2> temp;


        private List<Texture2D>imagenes;// imagenes para cada item

        private List<Texture2D> sub; //imagenes del submenú, para insertar los personajes;

        public bool jugadores;// bool usado para saber si el submenú está desplegado

        public int ItemActual
        {
            get
            {
                return itemActual;
            }
            set
            {
                itemActual = value;

            }

        }

        private int itemActual;

        public int ItemActualsub
        {
            get
            {
                return itemActualsub;
            }
            set
            {
                itemActualsub = value;

            }

        }

        private int itemActualsub;

        public int totalItems //total de items  del menú
        {
            get
            {
                return itemsMenu.Count;
            }

        }

        public int totalItemssub
        {
            get
            {
                return sub.Count;
            }

        }

        public Rectangle tamanoItem(int indexItem)
        {
            return new Rectangle((int)posicionItems[indexItem].X, (int)posicionItems[indexItem].Y, (int)fuente.MeasureString(itemsMenu[indexItem]).X, (int)fuente.MeasureString(itemsMenu[indexItem]).Y);
        }


        public bool Activo=true; //actualización del menú.



        /// <summary>
        /// constructor de la clase
        /// </summary>
        public Menu(Color noSeleccionadoColor, Color seleccionadoColor, SpriteFont sp)
        {
            fuente = sp;
            itemsMenu = new List<string>(); //lista con las descripciones
            
            posicionItems = new List<Vector2>(); //posición de los ítems 

            escala = new List<double>();// escala de los ítems
            escalasub = new List<double>();//escala de los submenús
            noSeleccionado = noSeleccionadoColor;
            seleccionado = seleccionadoColor;


            imagenes = new List<Texture2D>();
            sub = new List<Texture2D>();
            posicionSub = new List<Vector2>();
            ItemActualsub =0;
            ItemActual = 0;
               


        }



/// <summary>
/// Add un item al menu

/// </summary>
/// <param name="descripcion">Descripción del ítem a insertar</param>
/// <param name="posicion">posicion del ítem a insertar</param>

        public void addItemMenu(string descripcion, Vector2 posicion)
        {
            if (totalItems < MAX)
            {
                this.itemsMenu.Add(descripcion);
                this.posicionItems.Add(posicion);
                this.escala.Add(1);
            }
        }



        /// <summary>
        /// Añade un item al menú con posición y imagen
        /// </summary>

        /// <param name="descripcion">Descripción del ítem a insertar</param>
        /// <param name="posicion">posicion del ítem a insertar</param>
        /// <param name="img">imagen del ítem</param>
        public void addItemMenu(string descripcion, Vector2 posicion, Texture2D img)
        {
            if (totalItems < MAX)
            {
                this.itemsMenu.Add(descripcion);
                this.posicionItems.Add(posicion);
                this.escala.Add(1);
                this.imagenes.Add(img);
            }
        }

        /// <summary>
        /// método que añade imágenes al submen
        /// </summary>
        /// <param name="submenu">imagen a añadir</param>
        /// <param name="posicion">Posición de la imagen a añadir</param>
        public void addItemMenusub (Texture2D submenu, Vector2 posicion)
        {
            posicionSub.Add(posicion);
            this.sub.Add(submenu);
            escalasub.Add(1);
        }


        /// <summary>
        /// método para seleccionar el item siguiente
        /// </summary>
        public void seleccionarSiguiente()
        {
            if (jugadores)
            {
                if (ItemActualsub < (totalItemssub-1))
                {

                    ItemActualsub++;
                }
                else
                {
                    ItemActualsub = 0;
                }
            }
            else
            {
                int j = 0;

                if (ItemActual < (totalItems - 1))
                {

                    ItemActual++;
                }
                else
                {
                    ItemActual = 0;
                }
               
                temp = posicionItems.ToList();
                posicionItems[0] = temp[3];
               
                for (int i = 1; i <= 3; i++)
                {
                    posicionItems[i] = temp[j];
                    j++;
                }
               

            }


        }


        /// <summary>
        /// método para seleccionar el ítem anterior
        /// </summary>
        public void seleccionarAnterior()
        {
            if (jugadores)
            {
                if (ItemActualsub >0)
                {
                    ItemActualsub--;
                }
                else
                {
                    ItemActualsub = totalItemssub-1;
                }
            }
            else
            {
                int j=1;
               

                if (ItemActual > 0)
                {
                    ItemActual--;

                }
                else
                {
                    ItemActual = totalItems - 1;
                }
                temp = posicionItems.ToList();
                posicionItems[3] = temp[0];
                
                for (int i = 0; i < 3; i++)
                {
                    posicionItems[i] = temp[j];
                    j++;
                }
               

            }


        }

        public void Update(GameTime gameTime)
        {
            if (Activo)////actualización de las escalas del menú y submenú
            {
                if (jugadores)
                {
                    for (int i = 0; i < totalItemssub; i++)
                    {
                        if (i == ItemActualsub)
                        {
                            if (escalasub[i] < 1.2f)
                            {
                                escalasub[i] += (0.04 + 10f * gameTime.ElapsedGameTime.Seconds);

                            }

                        }
                        else
                        {

                            if ((escalasub[i] > 1) && (i != ItemActualsub))
                            {
                                escalasub[i] -= (0.04 + 10f * gameTime.ElapsedGameTime.Seconds);
                            }
                        }

                    }

                }
                else
                {
                    for (int i = 0; i < totalItems; i++)
                    {
                        if (i == ItemActual)
                        {
                            if (escala[i] < 1.5)
                            {
                                escala[i] += (0.04 + 10f * gameTime.ElapsedGameTime.Seconds);
                            }

                        }
                        else
                        {
                            if (((escala[i] > 1)) && (i != ItemActual))
                            {
                                escala[i] -= (0.04 + 10f * gameTime.ElapsedGameTime.Seconds);
                            }
                        }
                    }
                }
                
            }
        }

      
        /// <summary>
        /// Dibujado de los menús y submenús
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            if (Activo)
            {


                for (int i = 0; i < totalItems; i++)
                {
                    Vector2 posicionImagen;
                    Vector2 posicionTexto;

                    if (i == ItemActual) //Si el ítem coincide con el actual, dibujamos con un color distinto y una escala superior
                    {
                        posicionImagen = posicionItems[i];
                        posicionTexto = posicionItems[i];
                        posicionImagen.X -= (float)(escala[i] / 2);
                        posicionImagen.Y -= (float)(escala[i] / 2);
                        posicionTexto.Y += 300;
                        posicionTexto.X += 100;
                       

                        spriteBatch.DrawString(fuente, itemsMenu[i], posicionTexto, seleccionado,0, new Vector2(0, 0), (float)escala[i], SpriteEffects.None, 0);
                        spriteBatch.Draw(imagenes[i], posicionImagen,
                       new Rectangle(0, 0, imagenes[i].Width, imagenes[i].Height), Color.White, 0.0f, Vector2.Zero, (float)escala[i], SpriteEffects.None, 0.0f);



                    }
                    else //Dibujamos en tamaño normal y con otro color
                    {
                        posicionImagen = posicionItems[i];
                        posicionTexto = posicionItems[i];
                        posicionImagen.X -= (float)(escala[i] / 2);
                        posicionImagen.Y -= (float)(escala[i] / 2);
                        posicionTexto.Y += 200;
                        posicionTexto.X += 70;
                       

                        spriteBatch.DrawString(fuente, itemsMenu[i], posicionTexto, noSeleccionado, 0, new Vector2(0, 0), (float)escala[i], SpriteEffects.None, 0);

                        spriteBatch.Draw(imagenes[i], posicionImagen,
                     new Rectangle(0, 0, imagenes[i].Width, imagenes[i].Height), Color.White, 0.0f, Vector2.Zero, (float)escala[i], SpriteEffects.None, 0.0f);


                    }

                }

                if (jugadores)//muestra el submenú según se modifique el bool
                {


                   

                        for (int i = 0; i < 2; i++)
                        {
                            spriteBatch.Draw(sub[i], posicionSub[i],
                                                                                 new Rectangle(0, 0, sub[i].Width, sub[i].Height), Color.White, 0.0f, Vector2.Zero, (float)escalasub[i], SpriteEffects.None, 0.0f);
                        }
                    }

                

            }


           
      
      
            spriteBatch.End();



        }


       

    }
}
