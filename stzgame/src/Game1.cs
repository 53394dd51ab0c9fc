using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ralroro;

namespace stzgame //Se declara el namespace para que este codigo no intervenga con otros codigos 
{
   
    public class Game1 : Microsoft.Xna.Framework.Game
    {   //Se crean las variables para el objeto graphics y spritebach
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        //Se crea la lista de niveles 
        List<Nivel> Niveles = new List<Nivel>();
        //Actual es el nivel que se esta jugando en el momento 
        int Actual = 0;
        //Es el objeto activo que indica si se esta mostrando un video de introducion de nivel 
        public int activo;
        //Texto se es el spritefont que se puede crear en XNA 4
        SpriteFont Texto;
        //Texto S son textos elegidos para mostrar segun el nivel y si es el primero o no
        List<TextoS> Letras = new List<TextoS>();
        //Escape es lainstancia del niveo escape que es para pasar de un nivel a otro 
        Escape intermedio;
        Song songmenu;
        SoundEffect efectomenu, efectoselec;
        Texture2D fondo;
        SoundEffectInstance instamenu, instaselec;
        Menu MenuPrincipal;
        //Tiempo por el cual un menu se va a mover mas lento 
        int tiempoTranscurrido = 0, tiempoVerificar = 100;
       //comoActivo es una instancia textura para un texto explicativo en vez de un menu, para mostrar como jugar  
        bool menuUp = false, menuDown = false, comoActivo = false;
        //Song del fondo propio de cada nivel 
        Song mfondo;
        // Si un jugador a ganado el juego 
        bool Ganar;

        Texture2D YaGano, Como;
        

        //El video de introduccion del juego
        Video videoIntro;
        Reproductor reproductorIntro;

        //El video de creditos
        Video videoCreditos;
        Reproductor reproductorCreditos;

        //Si el nivel es el primer nivel es descide distintos mensajes
        bool Primera = true;

        
        public Game1()
        { //Se establece el contenido 
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            //Se da la relasion del buffer con la altura 
            graphics.PreferredBackBufferHeight = 720;
            //Se da la relasion del buffer con la anchura 
            graphics.PreferredBackBufferWidth = 1280;
            //Se aplican los efectos 
            graphics.ApplyChanges();
            base.Initialize();
        }

        protected override void LoadContent()
        {
            //Se crea el spriteBatch que sirve para crear sprites que se actualizan constantemente,la forma en que xna define esto es con el batch
            spriteBatch = new SpriteBatch(GraphicsDevice);
            //Se carga el video de introduccion
            videoIntro = Content.Load<Video>("vds\\intro");
            //Se cargan los servicios de forma en que se pueda cargar estos dispositivos en otros constructores
            Services.AddService(typeof(SpriteBatch), spriteBatch);
            Services.AddService(typeof(ContentManager), Content);
            Services.AddService(typeof(GraphicsDeviceManager), graphics);
            //Se crean todos los niveles del juego mediante un constructor propio
            Niveles.Add(new Nivel(this, "ciudad2",1,0,new Vector2(950,550), Content.Load<Video>("vds\\1")));
            Niveles.Add(new Nivel(this, "bosque2", 1, 1, new Vector2(850, 670), Content.Load<Video>("vds\\3")));
            Niveles.Add(new Nivel(this, "laboratorio2", 1, 2, new Vector2(1800,3050), Content.Load<Video>("vds\\4")));
            //El tercer parametro indica el nivel i el ultimo el video que me sale cada ves que pierdo todas mis vidas
            Niveles.Add(new Nivel(this, "jefefinal2", 1, 3, new Vector2(680, 400), Content.Load<Video>("vds\\5")));
            //Se crea el nivel de enmedio donde se le dan vidas al jugador para continua al siguiente nivel 
            intermedio = new Escape(this, "escape",1, new Vector2(2333, 15));
            //Se carga la fuente de texto para escribir en el juego 
            Texto = Content.Load<SpriteFont>("Mexto");
            //Se cargan los mensajes que le muestran a los usuarios de lo que necesitan hacer
            Letras.Add(new TextoS(Texto, "Acaba con los zombies y encuentra la llave de tu carro", new Vector2(100, 360), Color.Blue, 1f, 0, 2,3000));
            //Efectos de sonidos y cancion del menu
            efectomenu = Content.Load<SoundEffect>("snd\\menu1");
            efectoselec = Content.Load<SoundEffect>("snd\\menu2");
            songmenu = Content.Load<Song>("snd\\menusong");
            //Se carga la foto de los zombies
            fondo = Content.Load<Texture2D>("img\\men\\zombies");
            
            //Se establece el nuevo activo como 0 para mostrar los videos primer
            activo = 0;
            //Se crea el Menu mediante el constructor de su libreria en conjunto con los objetos necesarios 
            MenuPrincipal = new Menu(Color.White, Color.Red, Texto);
            MenuPrincipal.addItemMenu("Iniciar", new Vector2(100, 100), Content.Load<Texture2D>("img\\men\\zombie"));
            MenuPrincipal.addItemMenu("Como jugar", new Vector2(450, 100), Content.Load<Texture2D>("img\\men\\zombie1"));
            MenuPrincipal.addItemMenu("Alternar\nPantalla", new Vector2(750, 100), Content.Load<Texture2D>("img\\men\\zombie2"));
            MenuPrincipal.addItemMenu("Salir", new Vector2(1050, 100), Content.Load<Texture2D>("img\\men\\zombie3"));
            //Se agregan los items del modo de jugar si es 1 jugador o dos jugadores
            MenuPrincipal.addItemMenusub(Content.Load<Texture2D>("img\\men\\menu_jugador1"), new Vector2(100, 450));
            MenuPrincipal.addItemMenusub(Content.Load<Texture2D>("img\\men\\menu_jugador2") ,new Vector2(500,450));
            //Como Jugar
            Como = Content.Load<Texture2D>("img\\men\\instrucciones");
            //Se crea los creditos(Se reusa el reproductor del nivel)
            videoCreditos = Content.Load<Video>("vds\\credito");
            reproductorCreditos = new Reproductor(new VideoPlayer(), videoCreditos, 1);
            //Se da efecto al Song del nenu
            MediaPlayer.Play(songmenu);
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Volume = 100;
            //Se crea la instancia para los efectos de los videos
            instamenu = efectomenu.CreateInstance();
            instaselec = efectoselec.CreateInstance();
            //Se le da un poco mas de control al volumen de los efectos
            instaselec.Volume = .08f;
            instamenu.Volume = .05f;
            //Se crea el reproductor para los videos deactivacion
            reproductorIntro = new Reproductor(new VideoPlayer(), videoIntro, 1);
        }

        protected override void UnloadContent()
        {
         
        }


        protected override void Update(GameTime gameTime)
        {
            //Si el video de actividad ya termino de reproducir es cuando se le da acceso a el menu 
            if (reproductorIntro.Play() == true && reproductorIntro.activo == false)
            {
                //Si el menu esta activo se a
                if (MenuPrincipal.Activo == true)
                    //Se actualiza las funciones del menu
                    MenuPrincipal.Update(gameTime);
                else
                    //Si los niveles y el intermedio no estan activos se le da la funcion de asignar el primer nivel
                    if (Niveles[Actual].Activo == false && intermedio.Activo==false)
                    {
                        Primera = false;
                        MenuPrincipal.Activo = true;
                        //Se reinicia el nivel en el nivel actual al 0
                        Actual = 0;

                    }         
                //Se actualizan las posiciones de los controladores y de tiempo en general en el juego 
                control(GamePad.GetState(PlayerIndex.One), gameTime, GamePad.GetState(PlayerIndex.Two));
  
                if (MenuPrincipal.Activo == false)
                {
                    //Si el nivel o el intermedio estan activos se actualiza los metodos de xna 
                    if (intermedio.Activo == false)
                        Niveles[Actual].Update(gameTime);
                    //Los mensajes corren su tiempo mientras se juega el nivel fuera de la pausa
                    if (Niveles[Actual].Activo == true && Niveles[Actual].jugando == true)
                        foreach (TextoS t in Letras)
                            t.Update(gameTime);
                    if (intermedio.Activo == true)
                        intermedio.Update(gameTime);

                    if (activo == 0)
                    {
                        switch (Actual)
                        {
                            case 0:
                                //Si el nivel esta activo y en juego 
                                if (Niveles[Actual].Activo == true && Niveles[Actual].jugando == true)
                                    //Mira si ha muerto los zombies y si hay un itemex (item que libera y se activa automaticamente ) 
                                    if (Niveles[Actual].muertos.Count == 0 && Niveles[Actual].itemEx == false)
                                    {
                                        Niveles[Actual].Activo = false;
                                        Actual = 1;//Para el sigueinte nivel
                                        intermedio.Activo = true;

                                        //Guarda los puntos del jugador en el escape
                                        foreach (Jugador a in Niveles[0].players)
                                        {
                                            Vector2 p = Niveles[Actual].players[a.numero - 1].Posicion;
                                            Niveles[Actual].players[a.numero - 1].puntos += a.puntos;
                                            Niveles[Actual].players[a.numero - 1] = a;
                                            Niveles[Actual].players[a.numero - 1].Posicion = p;
                                            Niveles[Actual].players[a.numero - 1].bullets = new List<Bala>();
                                        }
                                        //Resetea la posicion de la camara 2d hacia la posicion del escape
                                        Camara2D.posicion = Vector2.Zero;


                                        //Le asigana el media del song del nivel en donde entra 
                                        mfondo = Content.Load<Song>("snd\\algo");
                                        MediaPlayer.Play(mfondo);
                                        MediaPlayer.IsRepeating = true;
                                        activo = 1;
                                    }
                                break;

                            //Todo esto se HACE para los distintos niveles 
                            case 1:
                                if (Niveles[Actual].Activo == true && Niveles[Actual].jugando == true)
                                    if (Niveles[Actual].muertos.Count == 0 && Niveles[Actual].itemEx == false)
                                    {
                                        Niveles[Actual].Activo = false;
                                        Actual = 2;
                                        Niveles[Actual].Activo = true;

                                        Camara2D.posicion = Vector2.Zero;

                                        foreach (Jugador a in Niveles[1].players)
                                        {
                                            Vector2 p = Niveles[Actual].players[a.numero - 1].Posicion;
                                            Niveles[Actual].players[a.numero - 1].puntos += a.puntos;
                                            Niveles[Actual].players[a.numero - 1] = a;
                                            Niveles[Actual].players[a.numero - 1].Posicion = p;
                                            Niveles[Actual].players[a.numero - 1].bullets = new List<Bala>();
                                            
                                        }

                                        mfondo = Content.Load<Song>("snd\\song");
                                        MediaPlayer.Play(mfondo);
                                        MediaPlayer.IsRepeating = true;
                                        //Desactiva el menu
                                        MenuPrincipal.Activo = false;
                                    }
                                break;
                            case 2:
                                if (Niveles[Actual].Activo == true && Niveles[Actual].jugando == true)
                                    if (Niveles[Actual].muertos.Count == 0 && Niveles[Actual].itemEx == false)
                                    {
                                        Niveles[Actual].Activo = false;
                                        Actual = 3;
                                        Niveles[Actual].Activo = true;
                                        Camara2D.posicion = Vector2.Zero;


                                        foreach (Jugador a in Niveles[2].players)
                                        {

                                            Vector2 p = Niveles[Actual].players[a.numero - 1].Posicion;
                                            Niveles[Actual].players[a.numero - 1].puntos += a.puntos;
                                            Niveles[Actual].players[a.numero - 1] = a;
                                            Niveles[Actual].players[a.numero - 1].Posicion = p;
                                            Niveles[Actual].players[a.numero - 1].bullets = new List<Bala>();
                                        }

                                        mfondo = Content.Load<Song>("snd\\songv");
                                        MediaPlayer.Play(mfondo);
                                        MediaPlayer.IsRepeating = true;

                                        MenuPrincipal.Activo = false;
                                    }
                                break;
                            case 3:
                                if (Niveles[Actual].Activo == true && Niveles[Actual].jugando == true)
                                    if (Niveles[Actual].muertos.Count == 0 && Niveles[Actual].itemEx == false)
                                    {
                                        MediaPlayer.Stop();
                                        if (reproductorCreditos.Play() == true && reproductorCreditos.activo == false)
                                        {
                                            Camara2D.posicion = Vector2.Zero;

                                            GamePad.SetVibration(PlayerIndex.One, 0, 0);
                                            MediaPlayer.Play(songmenu);
                                            MediaPlayer.IsRepeating = true;
                                            Niveles[Actual].jugadoresMuertos = true;
                                        }
                                    }
                                break;


                        }
                    }

                    //El escape termina cuando sigue en juego y ya no le quedan zombies
                    if (intermedio.Activo == true && intermedio.jugando == true && intermedio.muertos.Count == 0)
                    {

                        intermedio.Activo = false;
                        Actual = 1;
                        Niveles[Actual].Activo=true;
                        Camara2D.posicion = Vector2.Zero;
                        mfondo = Content.Load<Song>("snd\\song");
                        MediaPlayer.Play(mfondo);
                        MediaPlayer.IsRepeating = true;
                        activo = 0;
                    }
                }
       
            }
            base.Update(gameTime);
        }

        public void control(GamePadState G, GameTime gametime, GamePadState G2)//Metodo 
        {   
            //Se emepiza a contar el tiempo pasado
            tiempoTranscurrido += gametime.ElapsedGameTime.Milliseconds;
            //Si se apreta B y es true entonces estoy apretando B
            if (G.Buttons.B == ButtonState.Pressed || G2.Buttons.B == ButtonState.Pressed)
            {
                //El menu como es se esta desactiva y el menu principal se activa
                if (comoActivo == true)
                {
                    comoActivo = false;
                    MenuPrincipal.Activo = true;
                }

            }
            if (MenuPrincipal.Activo == true)
            {
                if (tiempoTranscurrido > tiempoVerificar) { //Verificamos que haya pasado un tiempo de 100 milisegundos
                    tiempoTranscurrido = 0;
           //El menu se mueve para la izquierda si se cumplen condiciones
                    if ((G.DPad.Left == ButtonState.Pressed && menuUp == true) || (G.ThumbSticks.Left.X == -1) ||
                    (G2.DPad.Left == ButtonState.Pressed) || (G2.ThumbSticks.Left.X == -1))
                    {
                        //Se cambia el selector
                        MenuPrincipal.seleccionarAnterior();
                        //se inicia la reproduccion de efectos en la instancia
                        instamenu.Play();
                        //Se dice que el menu ya no puede llendo hacia arriba
                        menuUp = false;
                    }
                    //Si el Dpad contra exterior muestra que se apretaron los botones se dice que se dejo de apretar
                    else
                        if (G.DPad.Left == ButtonState.Released || G2.DPad.Left == ButtonState.Released)
                                menuUp = true;


                    //El menu se mueve para la derecha si se cumplen condiciones
                    if ((G.DPad.Right == ButtonState.Pressed && menuDown == true) || (G.ThumbSticks.Left.X == 1) ||
                    (G2.DPad.Right == ButtonState.Pressed) || (G2.ThumbSticks.Left.X == 1))
                    {   //Selecciona el item posterior 
                        MenuPrincipal.seleccionarSiguiente();
                        //Inica o contina el efecto de sonido del menu
                        instamenu.Play();
                        //El menu ya no puede llendo hacia abajo
                        menuDown = false;
                    }
                    else
                    //Si el Dpad contra exterior muestra que se apretaron los botones se dice que se dejo de apretar
                        if (G.DPad.Right == ButtonState.Released || G2.DPad.Right == ButtonState.Released)
                            menuDown = true;

                      //Si se apreta el boton A de los dos jugadores o Si se apretan el boton de continuar que es el Starts entonces se mira el item actual
                        if ((G.Buttons.A == ButtonState.Pressed || G.Buttons.Start == ButtonState.Pressed ||
                         G2.Buttons.A == ButtonState.Pressed || G2.Buttons.Start == ButtonState.Pressed) && comoActivo == false) 
                    {
                        //Inica o contina el efecto de seleccion
                        instaselec.Play();
                        if (MenuPrincipal.jugadores == false) 
                        //Si el boton no es el de los jugadores Entonces se toma en cuenta los items actuales
                            switch (MenuPrincipal.ItemActual)
                            {
                                case 0://0 es jugar
                                    MenuPrincipal.jugadores = true;
                               
                                    break;
                                case 1:
                                    //Se activa el como jugar 
                                    comoActivo = true;
                                    MenuPrincipal.Activo = false;
                                    break;
                                case 2:
                                    //Se alterna la pantalla de completa o no 
                                    graphics.IsFullScreen = !graphics.IsFullScreen;
                                    //Se aplican cambios
                                    graphics.ApplyChanges();
                                    break;
                                case 3:
                                    //Se sale del juego
                                    Exit();
                                    break;
                            }
                        else
                        {   //Si apertan el botton Start osea continuar, entonces se verifica si es el primer nivel si no es el primer nivel entonces .. 
                            switch (MenuPrincipal.ItemActualsub)
                            {
                                case 0:
                                    //Se desactiva el menu
                                    MenuPrincipal.Activo = false;
                                    //Si no es la primera vez que se gane el juego se resetean los datos del juego
                                    if (Primera == false)
                                    {
                                        reiniciar();
                                    }

                                    //Se activa los niveles y se carga la Song del nivel
                                    Niveles[Actual].Activo = true;
                                    mfondo = Content.Load<Song>("snd\\songv");
                                    MediaPlayer.Play(mfondo);
                                    MediaPlayer.IsRepeating = true;
                                    break;
                                case 1:
                                    //Se desactiva el menu
                                    MenuPrincipal.Activo = false;
                                    //Si no es la primera vez que se gane el juego se resetean los datos del juego
                                    if (Primera == false)
                                    {
                                        reiniciar();
                                    }
                                    //Se llama a los niveles 
                                    Niveles[Actual].Activo = true;
                                    //Se le añaden dos jugadores
                                    Niveles[0].AddJugador(this,new Vector2(33, 48), new Vector2(86, 400), "2",2);
                                    Niveles[1].AddJugador(this,new Vector2(33, 48), new Vector2(86, 400), "2", 2);
                                    Niveles[2].AddJugador(this, new Vector2(33,48), new Vector2(86, 400), "2",2);
                                    Niveles[3].AddJugador(this, new Vector2(33,48), new Vector2(86, 400), "2",2);
                                    //Se les añade si es el escape
                                    intermedio.AddJugador(this, new Vector2(160, 66), new Vector2(120, 512), 1);
                                    //Se le da el numero 2 al jugador para el menu de los nuevos personajes
                                    (intermedio.players[1]).numero = 2;
                                    (intermedio.players[1]).nombre = "PLayer 2";
                                    //Se recorre todos los niveles para asignar el numero 
                                    foreach (Nivel a in Niveles)
                                    {
                                        (a.players[a.players.Count - 1]).numero = 2;
                                    }

                                    mfondo = Content.Load<Song>("snd\\songv");
                                    MediaPlayer.Play(mfondo);
                                    MediaPlayer.IsRepeating = true;
                                    break;
                            }
                        }
                    }
                    //En el caso de que se apreten B de algun reproductor entonces se desactivan y se activa nuevamente el menu
                    if (G.Buttons.B == ButtonState.Pressed || G2.Buttons.B == ButtonState.Pressed)
                    {
                        MenuPrincipal.jugadores = false;
                        if (comoActivo == true)
                        {
                            comoActivo = false;
                            MenuPrincipal.Activo = true;
                        }
                    }
                }
            }
        }

        private void reiniciar()
        {
            //Se limpia la lista de niveles y se añaden nuevamente basandose en el momeneto de inicio 
            Niveles.Clear();
            //Metodo para añadir niveles
            Niveles.Add(new Nivel(this, "ciudad2", 1, 0, new Vector2(950, 550), Content.Load<Video>("vds\\1")));
            Niveles.Add(new Nivel(this, "bosque2", 1, 1, new Vector2(850, 670), Content.Load<Video>("vds\\3")));
            Niveles.Add(new Nivel(this, "laboratorio2", 1, 2, new Vector2(1800, 3050), Content.Load<Video>("vds\\4")));
            Niveles.Add(new Nivel(this, "jefefinal2", 1, 3, new Vector2(680, 400), Content.Load<Video>("vds\\5")));
            //Reinicia el intermedio
            intermedio = new Escape(this, "escape", 1, new Vector2(2333,15));
            //Reinicia la camara
            Camara2D.posicion = Vector2.Zero;

            intermedio.Activo = false;

            foreach (Nivel a in Niveles)
                a.Activo = false;
        }
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            //Si el nivel entermedio esta activado se dibuja
            if (intermedio.Activo == true)
                intermedio.Draw(gameTime);
            if (intermedio.Activo == true)
            {   //Se empiezan a trazar los sprites
                spriteBatch.Begin();
                //Se dibuja los datos del jugador para que el jugador pueda ver como hacer sus jugadas
                spriteBatch.DrawString(Texto, "Jugador: " + intermedio.players[0].nombre + "\nPuntos: " + intermedio.players[0].puntos +
                    "\nVidas: " + intermedio.players[0].Vidas, new Vector2(400, 620), Color.White);

                if (intermedio.players.Count == 2)
                {
                    spriteBatch.DrawString(Texto, "Jugador: " + intermedio.players[1].nombre + "\nPuntos: " + intermedio.players[1].puntos +
                        "\nVidas: " + intermedio.players[1].Vidas, new Vector2(700, 620), Color.White);
                }

                spriteBatch.End();
            }
            //SI el nivel esta activo si dibuja
            if (Niveles[Actual].Activo == true)
            {
                Niveles[Actual].Draw(gameTime);
                //Se empiezan a trazar los sprites
                spriteBatch.Begin();
                //Por encima del nivel 6 el color del letrero es negro, si no es blanco
                Color a;
                if (Actual > 6)
                     a = Color.Black;
                else
                    a = Color.White;

                spriteBatch.DrawString(Texto, "Jugador: " + Niveles[Actual].players[0].nombre + "\nPuntos: " + Niveles[Actual].players[0].puntos +
                    "\nVidas: " + Niveles[Actual].players[0].Vidas, new Vector2(400, 620), a);

                if (Niveles[Actual].players.Count == 2)
                {
                    spriteBatch.DrawString(Texto, "Jugador: " + Niveles[Actual].players[1].nombre + "\nPuntos: " + Niveles[Actual].players[1].puntos +
                        "\nVidas: " + Niveles[Actual].players[1].Vidas, new Vector2(700, 620), a);
                }
                //Se dibujan los mensajes del nivel
                foreach (TextoS t in Letras)
                    t.Draw(spriteBatch);
                //Se termina de trazar los sprites
                spriteBatch.End();
            }
            //Si esta actual el menu principal esta activo o no se dibuja
            if (MenuPrincipal.Activo == true)
            {   
                //Se dibuja la foto de fondo del juego 
                spriteBatch.Begin();
                spriteBatch.Draw(fondo, new Rectangle(0,0,1280,720), Color.White);
                spriteBatch.End();
            }
            //Se dibuja si el menu esta activo
            if (MenuPrincipal.Activo == true)
                MenuPrincipal.Draw(spriteBatch);


            //Se dibuja si esta activo el como jugar
            if (comoActivo == true)
            {
                spriteBatch.Begin();
                spriteBatch.Draw(Como, new Rectangle(0, 0, 1280, 720), Color.White);
                spriteBatch.End();
            }

            //Se dibujan los reproductores si estan activos
            reproductorIntro.Dibujar(spriteBatch, new Rectangle(0, 0, 1280, 720));
            reproductorCreditos.Dibujar(spriteBatch, new Rectangle(0, 0, 1280, 720));          

            base.Draw(gameTime);
        }
    }

}
