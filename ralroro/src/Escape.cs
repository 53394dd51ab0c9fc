/*
 * Runs one level of a top-down driving and survival game as an XNA drawable component. It holds
 * the map engine, one or two player cars, zombies that chase them and item pickups. While Activo,
 * Update throttles pause toggling from both gamepads and turns each living player's triggers and
 * shoulders into a step. It tests the next tile on map layer 0, scrolls the shared Camara2D
 * through AdminCam and shifts items, zombies and the partner car against the scroll. Zombies spawn
 * only while a type-4 item remains in items and step toward their target through Moveria. Draw
 * paints the map, zombies, cars, items, then the pause text or game-over image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace ralroro
{
    /// <summary>
    /// Esta clase administra el juego.
    /// </summary>
    public class Escape : Microsoft.Xna.Framework.DrawableGameComponent
    {
        /// <summary>
        /// Random source for spawn tiles; LoadContent seeds it and Update replaces it on every
        /// active frame.
        /// </summary>
        Random gen = null;
        ContentManager Content;
        SpriteBatch spriteBatch;
        Engine mapa;
        Vector2 posTile;
        SpriteFont depurador;
        Vector2 distancia;
        Game game;
        string mapadir;
        int jugadores;
        /// <summary>
        /// Active and dying zombies; Update removes an entry only after it has stopped being tipo 1
        /// and its pasado count exceeds 1.
        /// </summary>
        public List<Zombie> muertos = new List<Zombie>();
        /// <summary>
        /// Pickups on the map; collected entries are removed in Update, and Generar_Zombies only
        /// spawns while one with Tipo 4 remains.
        /// </summary>
        public List<Item> items = new List<Item>();
        /// <summary>
        /// Player cars, indexed 0 and 1; the gamepad read for each car is chosen by its index, and
        /// Update assumes the list holds one or two entries.
        /// </summary>
        public List<Carro> players = new List<Carro>();
        /// <summary>
        /// Distance to the target after each of the four candidate steps; Ordenar keeps it aligned
        /// index by index with distancia2 and direccion.
        /// </summary>
        float[] ds = new float[4];
        public int nNivel;
        /// <summary>
        /// Index of the partner car in two-player mode, rewritten for each j in Update.
        /// </summary>
        public int otroj;
        /// <summary>
        /// Damage copied into every active zombie each pass; Update replaces it with whatever
        /// Colision2 returns when a car picks up an item.
        /// </summary>
        int dano = 32;
        /// <summary>
        /// Step vectors for right, left, down and up, with direccion holding the direction code of
        /// each; Ordenar permutes both arrays together, so they keep the sorted order of the last
        /// Moveria call until the next one re-sorts them.
        /// </summary>
        private Vector2[] distancia2 = new Vector2[4];
        private int[] direccion = new int[4];
        /// <summary>
        /// Per-step zombie speed in pixels, used for the four step vectors and for the crow chase
        /// in Moveria.
        /// </summary>
        float mzombie = 1.5f;
        /// <summary>
        /// Pause flag: while false, movement stops and Draw shows PAUSA; Start on either pad
        /// toggles it.
        /// </summary>
        public bool jugando = false;
        /// <summary>
        /// Set once every car's Tipo is non-zero; nothing in this class clears it, so the game-over
        /// image stays until B deactivates the component.
        /// </summary>
        bool jugadoresMuertos;
        float valorx = 0;
        /// <summary>
        /// Master switch: Update does nothing while it is false, and B on the game-over screen sets
        /// it back to false.
        /// </summary>
        public bool Activo = false;
        /// <summary>
        /// Upper bounds for the camera position on each axis, replaced by the constructor argument;
        /// AdminCam only scrolls while the camera plus the step stays below them.
        /// </summary>
        public  float limCamX=223;
        public  float limCamY=143;
        /// <summary>
        /// Milliseconds between Start checks, with delay accumulating the elapsed time, so a held
        /// Start toggles pause about once every 150 ms instead of every frame.
        /// </summary>
        int tiempoVerificar = 150;
        int delay = 0;
        /// <summary>
        /// Addzombie advances this before each attempt, so the first sprite used is 2, then up to
        /// 16 and back to 1; sprite 16 makes a crow.
        /// </summary>
        int ztipo = 1;
        /// <summary>
        /// Whether the latest AdminCam call actually scrolled each axis; Update shifts items,
        /// zombies and the partner car only on axes that scrolled.
        /// </summary>
        bool camara_activax = true;
        bool camara_activay = true;
        bool jmcam = true;
        /// <summary>
        /// Target player index handed to the next zombie created.
        /// </summary>
        int pnum = 0;
        /// <summary>
        /// Pass counter that cycles between 1 and 2; zombies move and update only on even passes.
        /// </summary>
        int pasadas = 1;
        /// <summary>
        /// Cleared when the cars reach the right side of the level, which stops spawning for the
        /// rest of the level.
        /// </summary>
        bool generadorActivo = true;
        /// <summary>
        /// Makes the end-of-level zombie kill happen on the first such frame only.
        /// </summary>
        bool ended = false;
        Texture2D gameOver;
        /// <summary>
        /// Este es el inicializador principal del juego.
        /// </summary>
        /// <param name="_game">Contexto del juego dentro de la ventana</param>
        /// <param name="dir">Direccion donde se localiza el mapa</param>
        /// <param name="cantju">Cantidad de jugadores</param>
        /// <param name="limCam">Limite de X y Y para la camara</param>
        public Escape(Microsoft.Xna.Framework.Game _game,string dir,int cantju, Vector2 limCam)
            : base(_game)
        {
            limCamX = limCam.X;
            limCamY = limCam.Y;
            
            game = _game;
            jugadores = cantju;
            // ContentManager and SpriteBatch must already be registered in Game.Services before
            // construction, since both are fetched here and shared with the rest of the game.
            Content = (ContentManager)Game.Services.GetService(typeof(ContentManager));
            spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));
            mapadir = dir;
            // The base DrawableGameComponent initialization reached from here calls LoadContent,
            // so the map, the car and the first zombies exist as soon as the constructor returns.
            Initialize();
        }
        public override void Initialize()
        {
           
            base.Initialize();
           
        }
        /// <summary>
        /// Carga el contenido del juego
        /// </summary>
        protected override void LoadContent()
        {
            depurador = Content.Load<SpriteFont>("Dep");
            mapa = new Engine(game, mapadir);
            // Only the one-player case adds a car here; with two players both cars must come from
            // AddJugador before Update runs with Activo set, because Update reads players[0] in
            // every frame.
            if (jugadores == 1)
            {
                
                AddJugador(game,new Vector2(160, 66),new Vector2(120, 100),1);
            }
            // The key item, type 4, placed at x 4000; while it is in items, Generar_Zombies keeps
            // spawning.
            items.Add(new Item(Content.Load<Texture2D>(@"img\itm\key"), new Vector2(4000,96), 4));

            gameOver = Content.Load<Texture2D>(@"gameover");
            // Right, left, down and up steps of mzombie pixels, each paired with the direction
            // code at the same index of direccion.
            distancia2[0] = new Vector2(mzombie, 0);
            distancia2[1] = new Vector2(-mzombie, 0);
            distancia2[2] = new Vector2(0, mzombie);
            distancia2[3] = new Vector2(0, -mzombie);
            direccion[0] = 0;
            direccion[1] = 1;
            direccion[2] = 2;
            direccion[3] = 3;

            gen = new Random(new Random().Next());

            // The first spawn attempt comes after the key has been added, since Generar_Zombies
            // spawns nothing when no type-4 item exists.
            Generar_Zombies();
            base.LoadContent();
        }

        protected override void UnloadContent()
        {
            base.UnloadContent();
        }
        /// <summary>
        /// Este metodo administra cada una de las actualizzaciones que tendran las clase el juego
        /// </summary>
        /// <param name="gameTime">Muestra el tiempo desde el inicio del juego</param>
        public override void Update(GameTime gameTime)
        {
            if (Activo)
            {
                // Reseeded from elapsed milliseconds times a fresh random number; the int product
                // wraps on overflow under default unchecked arithmetic.
                gen =new Random(gameTime.ElapsedGameTime.Milliseconds*new Random().Next());
                delay += gameTime.ElapsedGameTime.Milliseconds;
                
                // Start is polled only once delay passes tiempoVerificar; if both pads hold Start
                // at that check the two toggles cancel out.
                if (delay > tiempoVerificar)
                {
                    delay = 0;

                    if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed)
                        jugando = !jugando;
                    if (GamePad.GetState(PlayerIndex.Two).Buttons.Start == ButtonState.Pressed)
                        jugando = !jugando;
                }

                // Game over is reached when every car has a non-zero Tipo; Tipo 0 is the living
                // state tested throughout this method.
                if (players.Count == 2)
                {
                    if (players[0].Tipo != 0 && players[1].Tipo != 0)
                        jugadoresMuertos = true;
                }
                else
                {
                    if (players[0].Tipo != 0)
                        jugadoresMuertos = true;
                }
                if (!jugadoresMuertos)
                {
                    if (jugando)
                    {
                        // Item and zombie handling run inside this loop for each living car, and a
                        // spawn attempt runs for every index, so in two-player mode each of them
                        // happens twice per frame.
                        for (int j = 0; j < players.Count; j++)
                        {
                            if (players.Count == 2)
                            {
                                if (j == 0)
                                    otroj = 1;
                                else
                                    otroj = 0;
                            }

                            if (players[j].Tipo == 0) //Si el jugador no murio
                            {
                                // Car 0 reads pad One and car 1 pad Two; each component of the
                                // step is -1, 0 or 1.
                                if (j == 0)
                                    distancia = ADMEntrada(GamePad.GetState(PlayerIndex.One), gameTime,j);
                                else
                                    distancia = ADMEntrada(GamePad.GetState(PlayerIndex.Two), gameTime,j);
                                // The probe point is the position plus the step times Centro, plus
                                // the camera offset truncated to whole pixels, plus the step
                                // itself. With the car at (120,100), Centro.X 80, step (1,0) and
                                // camera x 0, the probe is pixel (201,100), which is then turned
                                // into a tile on layer 0.
                                posTile = mapa.Mapa.GetSquareAtPixel(new Vector2(players[j].Posicion.X + distancia.X * players[j].Centro.X + (int)Camara2D.Posicion.X,
                                                                                players[j].Posicion.Y + distancia.Y * players[j].Centro.Y + (int)Camara2D.Posicion.Y) + distancia);
                                Tile tileToCheck = mapa.Mapa.tileMapLayers[0].obtenerTile((int)posTile.X, (int)posTile.Y);
                                bool Colisionando = tileToCheck.Colision;

                                if (players.Count == 2)
                                {
                                    // In two-player mode an unblocked step scrolls the camera and
                                    // moves the active car by 2.5 times the step. The partner is
                                    // shifted the opposite way by 2.5 times the step on each axis
                                    // that scrolled, but only when the tile behind it is free.
                                    if (!Colisionando)
                                    {
                                        AdminCam(distancia);
                                        Vector2 vel = distancia*-1;
                                        posTile = mapa.Mapa.GetSquareAtPixel(new Vector2(players[otroj].Posicion.X + vel.X * players[otroj].Centro.X + (int)Camara2D.Posicion.X,
                                                                                         players[otroj].Posicion.Y + vel.Y * players[otroj].Centro.Y + (int)Camara2D.Posicion.Y) + vel);
                                        Tile tileToCheck2 = mapa.Mapa.tileMapLayers[0].obtenerTile((int)posTile.X, (int)posTile.Y);

                                        if (!tileToCheck2.Colision)
                                        {
                                            
                                            // An axis is shifted only when the map is wider than
                                            // 1280 or taller than 720 pixels and AdminCam scrolled
                                            // that axis on this step.
                                            if (mapa.Mapa.tamanoPantalla.X > 1280)
                                                if (camara_activax)
                                                {
                                                    players[otroj].Posicion.X -= distancia.X*2.5f;
                                                    players[otroj].Reacomodar();
                                                }
                                            if (mapa.Mapa.tamanoPantalla.Y > 720)
                                                if (camara_activay)
                                                {
                                                    players[otroj].Posicion.Y -= distancia.Y*2.5f;
                                                    players[otroj].Reacomodar();
                                                }
                                            
                                        }
                                        players[j].Mover(distancia * 2.5f);
                                        
                                    }
                                }
                                else
                                {
                                    // A lone car moves by the raw step, one pixel per axis per
                                    // frame, rather than 2.5 times it.
                                    if (!Colisionando)
                                    {
                                        AdminCam(distancia);
                                        players[j].Mover(distancia);
                                        
                                    }
                                }

                                players[j].Update(gameTime);

                                for (int i = 0; i < items.Count; i++)
                                {
                                    // Items follow the scroll with the same 2.5 factor, only when
                                    // the car was not blocked; the camara_activa flags come from
                                    // the latest AdminCam call.
                                    if (!Colisionando)
                                    {
                                        if (mapa.Mapa.tamanoPantalla.X > 1280)
                                            if (camara_activax)
                                            {
                                                items[i].Posicion.X -= distancia.X*2.5f;
                                                items[i].Reacomodar();
                                            }
                                        if (mapa.Mapa.tamanoPantalla.Y > 720)
                                            if (camara_activay)
                                            {
                                                items[i].Posicion.Y -= distancia.Y*2.5f;
                                                items[i].Reacomodar();
                                            }
                                    }

                                    // The box is rebuilt before the pickup test so that Colision2
                                    // sees the shifted position.
                                    items[i].Update();
                                    int rt=players[j].Colision2(items[i]);
                                    // A return of -1 means no contact. Otherwise the value becomes
                                    // the new zombie damage, types below 3 go to the car's
                                    // inventory and the item leaves the map. The i-- keeps the
                                    // next item from being skipped after RemoveAt.
                                    if (rt!=-1)
                                    {
                                        dano = rt;
                                        if (items[i].Tipo < 3)
                                            players[j].inventario.Add(items[i]);
                                        items.RemoveAt(i);
                                        i--;
                                    }
                                }
                                for (int i = 0; i < muertos.Count; i++)
                                {
                                    // In two-player mode a zombie whose target has died switches
                                    // to the other car.
                                    if (players.Count == 2)
                                        if (players[muertos[i].target].Tipo != 0)
                                            if (muertos[i].target == 0)
                                                muertos[i].target = 1;
                                            else
                                                muertos[i].target = 0;

                                    if (!Colisionando)
                                    {
                                        if (mapa.Mapa.tamanoPantalla.X > 1280)
                                            if (camara_activax)
                                            {
                                                muertos[i].Posicion.X -= distancia.X*2.5f;
                                                muertos[i].Reacomodar();
                                            }
                                        if (mapa.Mapa.tamanoPantalla.Y > 720)
                                            if (camara_activay)
                                            {
                                                muertos[i].Posicion.Y -= distancia.Y*2.5f;
                                                muertos[i].Reacomodar();
                                            }
                                    }

                                    if (players.Count == 2 || players.Count == 1)
                                    {
                                        // With two living cars, pass 1 for car 0 skips, then the
                                        // counter reaches 2 and car 1's pass moves every zombie,
                                        // then 3 wraps to 1: one move per frame. A lone car moves
                                        // zombies on alternate frames. If one of two cars is dead,
                                        // the counter is forced to 2 after each pass, so zombies
                                        // move every frame.
                                        if (pasadas % 2 == 0)
                                        {
                                            if (muertos[i].tipo == 1)
                                            {
                                                Moveria(i);
                                            }

                                            muertos[i].Update(gameTime);
                                        }
                                    }
                                    
                                    // tipo 1 marks an active zombie. It dies on touching the car,
                                    // which adds a hit and tints the car red; it also dies when
                                    // Moveria found no step or when it leaves the area from 0 to
                                    // 1248 by 0 to 688.
                                    if (muertos[i].tipo == 1)
                                    {
                                        muertos[i].dano = dano;
                                        if (players[j].Colision(muertos[i]))
                                        {
                                            players[j].dano_recibido++;
                                            players[j].herido = Color.Red;
                                            muertos[i].Morir();
                                            muertos[i].repDano();

                                        }
                                        if (muertos[i].amorir)
                                            muertos[i].Morir();
                                        if (muertos[i].Posicion.X > 1248 || muertos[i].Posicion.X < 0 ||
                                                    muertos[i].Posicion.Y > 688 || muertos[i].Posicion.Y < 0)
                                            muertos[i].Morir();
                                    }
                                    else
                                    {
                                        // Any other tipo is a dying zombie, dropped once its
                                        // pasado count exceeds 1; the i-- keeps the following
                                        // zombie in this pass.
                                        if (muertos[i].pasado > 1)
                                        {
                                            muertos.RemoveAt(i);
                                            i--;
                                        }
                                    }
                                }
                                if (players.Count == 2)
                                {
                                    if (players[0].Tipo != 0 || players[1].Tipo != 0)
                                        pasadas = 2;
                                    else
                                        pasadas++;
                                }
                                else
                                {
                                    pasadas++;
                                }
                                if (pasadas == 3)
                                    pasadas = 1;
                                if (players.Count == 2)
                                {
                                    // Both cars past x 1150 end the level: spawning stops and, on
                                    // the first such frame only, every zombie is told to die.
                                    if (players[0].Posicion.X > 1150 && players[1].Posicion.X > 1150)
                                    {
                                        generadorActivo = false;
                                        foreach (Zombie zomb in muertos)
                                        {
                                            if(!ended)
                                            zomb.Morir();
                                            
                                        }
                                        ended = true;
                                    }
                                }
                                else
                                {
                                    // Alone, the car must pass x 1180; only zombies targeting it
                                    // are killed, and in this mode Addzombie gives every zombie
                                    // target 0.
                                    if (players[0].Posicion.X > 1180)
                                    {
                                        generadorActivo = false;
                                        foreach (Zombie zomb in muertos)
                                        {
                                            if(zomb.target==j)
                                            {
                                                if (!ended)
                                                    zomb.Morir();
                                            }
                                            
                                        }
                                        ended = true;
                                    }
                                }
                            }else
                                GamePad.SetVibration(PlayerIndex.One, 0, 0);
                            //Generador de Zombies
                            if (generadorActivo)
                                Generar_Zombies();

                        }
                        // The map and the base component only update while the game is unpaused.
                        mapa.Update(gameTime);
                        base.Update(gameTime);
                    }
                    else
                        GamePad.SetVibration(PlayerIndex.One, 0, 0);
                }
                else
                {
                    // On the game-over screen, B on either pad deactivates the component, after
                    // which Update returns at once.
                    if (GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).Buttons.B == ButtonState.Pressed)
                    {
                        
                        Activo = false;
                    }
                    
                    
                }
                
            }
        }
        /// <summary>
        /// Right trigger gives x +1 and left trigger x -1, and the right trigger wins when both are
        /// held. Only while a trigger is held do left shoulder or the stick at exactly full up give
        /// y -1, and right shoulder or full down give y +1; both together cancel to 0. Right
        /// trigger with right shoulder returns (1,1).
        /// </summary>
        public Vector2 ADMEntrada(GamePadState G, GameTime gameTime, int p)
        {
            float valory = 0;
            valorx = 0;
            if (G.Triggers.Right > 0)
            {
                valorx++;
                if (G.IsButtonDown(Buttons.LeftShoulder) || G.ThumbSticks.Left.Y == 1)
                {
                    valory--;
                }
                if (G.IsButtonDown(Buttons.RightShoulder) || G.ThumbSticks.Left.Y == -1)
                {
                    valory++;
                }
            }
            else if (G.Triggers.Left > 0)
            {
                valorx--;
                if (G.IsButtonDown(Buttons.LeftShoulder) || G.ThumbSticks.Left.Y == 1)
                {
                    valory--;
                }
                if (G.IsButtonDown(Buttons.RightShoulder) || G.ThumbSticks.Left.Y == -1)
                {
                    valory++;
                }
            }
            else
            {
                valorx = 0;
            }
            return new Vector2(valorx, valory);
        }
        /// <summary>
        /// Este metodo administra los dibujos del juego
        /// </summary>
        /// <param name="gameTime">Muestra el tiempo desde el inicio del juego</param>
        public override void Draw(GameTime gameTime)
        {
            // Drawing order sets layering inside one sprite batch: map, zombies, cars, items, then
            // the pause text or the full-screen game-over image last.
            base.GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin();
            mapa.Draw(gameTime);
            foreach (Zombie zz in muertos)
                zz.Draw(gameTime);
            foreach (Carro c in players)
            {
                c.dep = depurador;
                c.Draw(gameTime);
            }
            foreach (Item i in items)
                i.Draw(spriteBatch);
            if (!jugando)
                spriteBatch.DrawString(depurador, "PAUSA", new Vector2(1280 / 2 - 14, 720 / 2 - 14), Color.Red);
            if (jugadoresMuertos)
                spriteBatch.Draw(gameOver, Vector2.Zero, Color.White);
            spriteBatch.End();
        }
        /// <summary>
        /// Añade al jugador a la lista de jugadores.
        /// </summary>
        /// <param name="game">Contexto del juego.</param>
        /// <param name="tamano">Tamaño del personaje.</param>
        /// <param name="posicion">Posicion inicial</param>
        /// <param name="numero">Indice del personaje</param>
        public void AddJugador(Game game,Vector2 tamano,Vector2 posicion,int numero)
        {
            // Every car uses the same sprite sheet path; numero is passed straight to Carro.
            players.Add(new Carro(game,tamano, posicion, @"img\vhs\carro1_1", 3, 12, numero));
        }
        public int Moveria(int z)
        {

            // Crows fly straight at their target without testing tiles. Each axis independently
            // steps mzombie toward the target, so a diagonal chase calls Zombieia twice, with
            // codes 2 right, 1 left, 0 down and 3 up. This branch returns -1.
            if(muertos[z].iscuervo)
            {
                if (muertos[z].Posicion.X < players[muertos[z].target].Posicion.X)
                    muertos[z].Zombieia(2, new Vector2(mzombie, 0));
                if (muertos[z].Posicion.X > players[muertos[z].target].Posicion.X)
                    muertos[z].Zombieia(1, new Vector2(-mzombie, 0));
                if (muertos[z].Posicion.Y < players[muertos[z].target].Posicion.Y)
                    muertos[z].Zombieia(0, new Vector2(0, mzombie));
                if (muertos[z].Posicion.Y > players[muertos[z].target].Posicion.Y)
                    muertos[z].Zombieia(3, new Vector2(0,-mzombie));
            }
            else
            {

                // Ground zombies score each step by the straight-line distance from the target to
                // where the step would land. With a zombie at (100,100) and a target at (200,100),
                // right gives 98.5, up and down about 100.01 and left 101.5, so after Ordenar
                // right is tried first and left last.
                ds[0] = (float)Math.Sqrt((float)Math.Pow(players[muertos[z].target].Posicion.X - (muertos[z].Posicion.X + distancia2[0].X), 2) + (float)Math.Pow(players[muertos[z].target].Posicion.Y - (muertos[z].Posicion.Y + distancia2[0].Y), 2));
                ds[1] = (float)Math.Sqrt((float)Math.Pow(players[muertos[z].target].Posicion.X - (muertos[z].Posicion.X + distancia2[1].X), 2) + (float)Math.Pow(players[muertos[z].target].Posicion.Y - (muertos[z].Posicion.Y + distancia2[1].Y), 2));
                ds[2] = (float)Math.Sqrt((float)Math.Pow(players[muertos[z].target].Posicion.X - (muertos[z].Posicion.X + distancia2[2].X), 2) + (float)Math.Pow(players[muertos[z].target].Posicion.Y - (muertos[z].Posicion.Y + distancia2[2].Y), 2));
                ds[3] = (float)Math.Sqrt((float)Math.Pow(players[muertos[z].target].Posicion.X - (muertos[z].Posicion.X + distancia2[3].X), 2) + (float)Math.Pow(players[muertos[z].target].Posicion.Y - (muertos[z].Posicion.Y + distancia2[3].Y), 2));

                ds = (Ordenar(ds, 4));
                // Steps are tried nearest first. A step is taken when its probe tile, built with
                // the same formula as for cars, is free and it would not land back on the anterior
                // position, which stops a zombie swinging between two spots; taking a step returns
                // 0.
                for (int i = 0; i < 4; i++)
                {
                    posTile = mapa.Mapa.GetSquareAtPixel(new Vector2(muertos[z].Posicion.X + distancia2[i].X * muertos[z].Centro.X + (int)Camara2D.Posicion.X,
                                                           muertos[z].Posicion.Y + distancia2[i].Y * muertos[z].Centro.Y + (int)Camara2D.Posicion.Y) + distancia2[i]);
                    Tile tileToCheck = mapa.Mapa.tileMapLayers[0].obtenerTile((int)posTile.X, (int)posTile.Y);
                    if (!tileToCheck.Colision)
                    {
                       
                        if (muertos[z].anterior != muertos[z].Posicion + distancia2[i])
                        {
                            muertos[z].Zombieia(direccion[i],distancia2[i]);
                            return 0;
                        }
                    }
                }
                // No usable step: the flag makes Update kill the zombie on this same pass.
                muertos[z].amorir = true;
                
            }
            return -1;
        }
        private float[] Ordenar(float[] v, float n)
        {
            // Ascending exchange sort over the first n entries: each position i is compared with
            // every later j and swapped when larger, so equal distances stay put. The same swaps
            // go to distancia2 and direccion, which keeps index i of all three arrays describing
            // one step; v is sorted in place and returned.
            for (int i = 0; i < n; i++)
            {
                for (int j = i; j < n; j++)
                {
                    if (v[i] > v[j])
                    {
                        float n1 = v[i];
                        v[i] = v[j];
                        v[j] = n1;
                        Vector2 n3 = distancia2[i];
                        distancia2[i] = distancia2[j];
                        distancia2[j] = n3;
                        int n4 = direccion[i];
                        direccion[i] = direccion[j];
                        direccion[j] = n4;
                       
                    }
                }
            }
            return v;
        }

        public void Generar_Zombies()
        {
            // Capped at 300 zombies. The counter starts at 1 and drops by one per type-4 item, so
            // any key on the map makes it differ from 1 and allows a spawn; once the key is
            // collected, spawning stops.
            if (muertos.Count < 300)
            {
                GamePad.SetVibration(PlayerIndex.One, 0, 0);
                int it = 1;
                foreach(Item i in items){
                    if (i.Tipo == 4)
                        it--;
                }
                if (it != 1)
                {
                    Addzombie();
                }
            }
            
        }
        public void Addzombie()
        {
            if (ztipo < 16)
                ztipo++;
            else
                ztipo = 1;
            // Random.Next excludes its upper bound, so the test tile is column 6 to 32 and row 15
            // to 19; tiles become pixels by multiplying by 32, so column 6 is x 192.
            int x = gen.Next(6, 33); int y = gen.Next(15, 20);
            Tile tileToCheck = mapa.Mapa.tileMapLayers[0].obtenerTile(x, y);
            // Only this first draw is tested for collision. In two-player mode a zombie for car 1
            // goes on it, and a second zombie for car 0 goes on a new draw in rows 5 to 10. Alone,
            // one zombie for car 0 goes on a new draw in rows 5 to 10.
            if (!tileToCheck.Colision)
            {
                if (players.Count == 2)
                {
                    pnum = 1;
                    muertos.Add(new Zombie(game, new Vector2(32, 32), new Vector2(x * 32, y * 32), "img\\chr\\zombie" + ztipo, 3, 80, pnum));
                    // Sprite 16 is flagged as a crow, which Moveria moves straight at its target.
                    if (ztipo == 16)
                        muertos[muertos.Count - 1].iscuervo = true;

                    x = gen.Next(6, 33); y = gen.Next(5, 11);
                    pnum = 0;
                    muertos.Add(new Zombie(game, new Vector2(32, 32), new Vector2(x * 32, y * 32), "img\\chr\\zombie" + ztipo, 3, 80, pnum));
                    if (ztipo == 16)
                        muertos[muertos.Count - 1].iscuervo = true;
                }
                else
                {
                    x = gen.Next(6, 33); y = gen.Next(5, 11);
                    pnum = 0;
                    muertos.Add(new Zombie(game, new Vector2(32, 32), new Vector2(x * 32, y * 32), "img\\chr\\zombie" + ztipo, 3, 80, pnum));
                    if (ztipo == 16)
                        muertos[muertos.Count - 1].iscuervo = true;
                    
                }
            }
        }

        public bool Jen_pantalla(Vector2 dist)
        {
            // Reports whether shifting both cars by dist keeps each strictly between -1 and 1281
            // on x and between -1 and 721 on y. A single car or a dead partner always gives true,
            // so the camera is not held back in those cases.
            if (players.Count == 2)
            {
                if (players[0].Tipo != 0 || players[1].Tipo != 0)
                    return true;
                else
                    return (players[0].Posicion.X + dist.X > -1 && players[0].Posicion.X + dist.X < 1281) &&
                           (players[0].Posicion.Y + dist.Y > -1 && players[0].Posicion.Y + dist.Y < 721)
                           && (players[1].Posicion.X + dist.X > -1 && players[1].Posicion.X + dist.X < 1281)
                           && (players[1].Posicion.Y + dist.Y > -1 && players[1].Posicion.Y + dist.Y < 721);
            }
            else
                return true;
        }
        public void AdminCam(Vector2 dist)
        {
            // The cars are tested shifted against the step because Update moves them the opposite
            // way when the camera scrolls.
            jmcam = Jen_pantalla(-1 * dist);
            if (mapa.Mapa.tamanoPantalla.X > 1280 && jmcam)
            {
                // An axis scrolls only when the map is larger than the screen on it, both cars
                // stay visible, and the camera plus the step lies strictly between -1 and the
                // limit. Camera x 222 with limit 223 and step 1 gives 223, which is not below 223,
                // so there is no scroll and camara_activax becomes false. The move uses the field
                // distancia times 3, which Update sets to the same step it passes as dist.
                if (Camara2D.posicion.X + dist.X > -1 && Camara2D.posicion.X + dist.X < limCamX)
                {
                    Camara2D.MoverEjeX(distancia.X * 3);
                    mapa.camaraCambiada();
                    camara_activax = true;
                }
                else
                    camara_activax = false;
            }
            else
                camara_activax = false;
            if (mapa.Mapa.tamanoPantalla.Y > 720 && jmcam)
            {
                if (Camara2D.posicion.Y + dist.Y > -1 && Camara2D.posicion.Y + dist.Y < limCamY)
                {
                    Camara2D.MoverEjeY(distancia.Y * 3);
                    mapa.camaraCambiada();
                    camara_activay = true;
                }
                else
                    camara_activay = false;
            }
            else
                camara_activay = false;
        }
    }
}
