/*
 * Runs one level of a top-down shooter as an XNA DrawableGameComponent. LoadContent builds the
 * tile map, the players, the first zombies, the level's key item (Tipo 4) and the story and level
 * video players. Update gates miUpdate behind those video players; miUpdate then handles pausing,
 * input, camera scrolling, spawning, movement and all collisions, and Draw paints the world while
 * Activo is set. Scrolling moves Camara2D and shifts every object on screen by the opposite
 * amount, so positions are kept in screen space. New zombies and item drops first wait as
 * Instanciador entries in instanciarZ and instanciarI, then move into muertos and items once their
 * Update returns true.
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
    /// A level component; its public lists and flags are the whole world state, and every per-frame
    /// rule for them lives in miUpdate.
    /// </summary>
    public class Nivel : DrawableGameComponent
    {
        /// <summary>
        /// Random source for spawn tiles; created in LoadContent and reseeded on every miUpdate
        /// call.
        /// </summary>
        private Random gen;
        private ContentManager Content;
        private SpriteBatch spriteBatch;
        /// <summary>
        /// Tile map engine; every movement test reads Colision from mapa.Mapa.tileMapLayers[0].
        /// </summary>
        private Engine mapa;
        /// <summary>
        /// Zombies in play, both live ones (tipo 1) and dying ones; dying ones are removed once
        /// their pasado exceeds 3.1.
        /// </summary>
        public List<Zombie> muertos = new List<Zombie>();
        /// <summary>
        /// Pickups on the map; the level's key item has Tipo 4, and while any Tipo 4 item remains
        /// here Generar_Zombies keeps spawning.
        /// </summary>
        public List<Item> items = new List<Item>();
        /// <summary>
        /// One or two players; index 0 reads PlayerIndex.One with a circular dead zone, index 1
        /// reads PlayerIndex.Two.
        /// </summary>
        public List<Jugador> players = new List<Jugador>();

        /// <summary>
        /// Pending item drops; each moves into items when its Update(gameTime, true) returns true.
        /// </summary>
        public List<Instanciador> instanciarI = new List<Instanciador>();
        /// <summary>
        /// Pending zombie spawns; each moves its ainstanciar zombie into muertos when its Update
        /// returns true.
        /// </summary>
        public List<Instanciador> instanciarZ = new List<Instanciador>();

        Game game;
        private String mapadir;
        /// <summary>
        /// Player count from the constructor; 1 creates one player and any other value creates two.
        /// </summary>
        private int jugadores;

        /// <summary>
        /// Scratch tile coordinate reused by the player and zombie collision probes.
        /// </summary>
        Vector2 posTile;
        SpriteFont depurador;
        /// <summary>
        /// nNivel selects videos, items and spawn ranges; level 3 is raised to 4 in LoadContent.
        /// cantidadZ is reset to muertos.Count on each player pass and decremented on deaths. otroj
        /// is the index of the other player in two-player mode.
        /// </summary>
        public int nNivel,cantidadZ=0,otroj;
        /// <summary>
        /// Last input direction, each component -1, 0 or 1; it moves the active player and drives
        /// the opposite shift of every other object.
        /// </summary>
        Vector2 distancia;
        /// <summary>
        /// Distances from the target for the four candidate zombie steps; sorted in place by
        /// Ordenar.
        /// </summary>
        float[] ds = new float[4];
        /// <summary>
        /// Damage value copied onto every live zombie each pass; set by weapon switching in
        /// AdminEntrada and by item pickups.
        /// </summary>
        int dano=32;
        /// <summary>
        /// The four zombie step vectors; Ordenar permutes them together with ds and direccion, so
        /// after sorting index 0 is the step that ends closest to the target.
        /// </summary>
        Vector2[] distancia2 = new Vector2[4];
        /// <summary>
        /// Direction code paired with each entry of distancia2; kept aligned by the same swaps in
        /// Ordenar.
        /// </summary>
        int[] direccion = new int[4];
        /// <summary>
        /// Boss spawn point, used as the centre of the curve the boss traces after being hit.
        /// </summary>
        Vector2 InicialJefe;
        /// <summary>
        /// Zombie step length in pixels; distancia2 is built from it once in LoadContent, while
        /// crow zombies read it on every move.
        /// </summary>
        public float mzombie=2;
        /// <summary>
        /// The level starts paused; Start on either pad toggles this, and nothing in miUpdate moves
        /// until it is true.
        /// </summary>
        public bool jugando = false;
        /// <summary>
        /// Master switch for miUpdate and the world part of Draw; pressing B after a game over sets
        /// it back to false.
        /// </summary>
        public bool Activo = false;
        /// <summary>
        /// Start is polled only after delay passes tiempoVerificar milliseconds, so a held button
        /// toggles the pause at most once every 150 ms instead of once per frame.
        /// </summary>
        int tiempoVerificar=150,delay = 0;
        Video videoNivel;
        /// <summary>
        /// Textures for spawn effects, drops and the game-over screen, all loaded in LoadContent.
        /// </summary>
        Texture2D instaz, kit, escopeta, granada, smg, gameOver, instai;
        /// <summary>
        /// Current zombie sprite number; Addzombie and oldAddzombie advance it through a range and
        /// wrap it back to the start.
        /// </summary>
        int ztipo = 1;
        /// <summary>
        /// Whether the camera moved on each axis during the last AdminCam; objects are shifted only
        /// on an axis whose flag is set. jmcam records whether both players would stay on screen
        /// after the shift.
        /// </summary>
        bool camara_activax=true, camara_activay=true,jmcam=true;
        /// <summary>
        /// pnum alternates the target player for new zombies. pasadas counts player passes in the
        /// range 1 to 2 and throttles zombie movement in two-player mode.
        /// </summary>
        int pnum = 0, pasadas=1;
        public bool jugadoresMuertos=false;
        /// <summary>
        /// True only on level 3; stops the regular call to Generar_Zombies so only boss hits spawn
        /// zombies.
        /// </summary>
        bool JefeFinal = false;
        /// <summary>
        /// Upper camera bounds per axis; AdminCam keeps Camara2D.posicion between -1 and these
        /// values.
        /// </summary>
        public float limCamX = 223, limCamY=143;
        /// <summary>
        /// tiempoParaActualFrame accumulates seconds for the spawn throttle; anguloPolar sets the
        /// size of the boss curve, t and t2 are its two curve parameters, and velocidad is their
        /// step per call.
        /// </summary>
        float tiempoParaActualFrame, anguloPolar = 200, t = 0, t2 = 3.92f, velocidad = .01f;
        /// <summary>
        /// True until the key item is picked up; while true, live non-boss zombies that leave the
        /// screen are deleted.
        /// </summary>
        public bool itemEx = true;
        /// <summary>
        /// JefeGolpeado starts the boss movement after a bullet hit; pos picks which phase of that
        /// movement runs.
        /// </summary>
        bool pos = true,JefeGolpeado=false;
        Reproductor reproductorNivel, reproductorHistoria;
        Video videoHistoria;
        /// <summary>
        /// Content and spriteBatch are taken from Game.Services, so both must be registered before
        /// a Nivel is built.
        /// </summary>
        public Nivel(Game _game,String dir,int cantju,int numeroNivel,Vector2 limCam, Video _v)
            : base(_game)
        {
            videoNivel = _v;
            limCamX = limCam.X;limCamY=limCam.Y;
            game = _game;
            jugadores = cantju;
            Content = (ContentManager)Game.Services.GetService(typeof(ContentManager));
            spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));
            mapadir = dir;
            nNivel = numeroNivel;
            // Level 1 starts at sprite 12, matching its spawn range of 12 to 17 in
            // Generar_Zombies.
            if (nNivel == 1) this.ztipo = 12;
            else this.ztipo = 1;
            // Level 3 is the boss level.
            if (nNivel == 3) JefeFinal = true;
            base.Initialize();
        }
        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Order matters: mapa and gen must exist before oldAddzombie runs, because it reads both.
        /// </summary>
        protected override void LoadContent()
        {
            depurador = Content.Load<SpriteFont>("Dep");
            mapa = new Engine(game, mapadir);
            // Players are 33 by 48 and start at x 86 and, for player two, x 50, both at y 350.
            if (jugadores == 1)
                AddJugador(game, new Vector2(33, 48), new Vector2(86, 350), "1", 1);
            else
            {
                AddJugador(game, new Vector2(33, 48), new Vector2(86, 350), "1", 1);
                AddJugador(game, new Vector2(33, 48), new Vector2(50, 350), "2", 2);
            }
            // Seeds gen from another Random's output.
            gen = new Random(new Random().Next());
            
                // A normal level gets up to three starting zombies; each call picks a random tile
                // and adds nothing if that tile is solid. From ztipo 1 the three calls give
                // sprites 2, 3 and 2; from ztipo 12 on level 1 they give 1, 2 and 3.
                if (nNivel != 3)
                {
                    oldAddzombie(1, 3);
                    oldAddzombie(3, 4);
                    oldAddzombie(2, 3);
                }
                // The boss level adds only the boss, then raises nNivel to 4, so the switch below
                // and Generar_Zombies use their case 4.
                if (nNivel == 3)
                {
                     oldAddzombie(1000, 0);
                     nNivel++;
                }
            escopeta = Content.Load<Texture2D>("img\\itm\\shotgun");
            granada = Content.Load<Texture2D>("img\\itm\\granada");
            smg = Content.Load<Texture2D>("img\\itm\\mm");
            kit = Content.Load<Texture2D>("img\\itm\\kit");
            gameOver = Content.Load<Texture2D>("gameover");
            instaz = Content.Load<Texture2D>("img\\chr\\instaz");
            instai = Content.Load<Texture2D>("img\\chr\\instai");
            // Levels 0 to 2 place a key item and load a story video; level 4 places an item but
            // creates no story player, and Update only touches reproductorHistoria for levels 0 to
            // 2.
            switch (nNivel)
            {
                case (0):
                    items.Add(new Item(Content.Load<Texture2D>("img\\itm\\key"), new Vector2(2104, 900), 4));
                    videoHistoria = Content.Load<Video>("vds\\hist");
                    reproductorHistoria = new Reproductor(new VideoPlayer(), videoHistoria, 1);
                    break;
                case (1):
                    items.Add(new Item(Content.Load<Texture2D>("img\\itm\\lint"), new Vector2(1504, 960), 4));
                    videoHistoria = Content.Load<Video>("vds\\carro");
                    reproductorHistoria = new Reproductor(new VideoPlayer(), videoHistoria, 1);
                    break;
                case (2):
                    items.Add(new Item(Content.Load<Texture2D>("img\\itm\\tar"), new Vector2(2864, 160), 4));
                    videoHistoria = Content.Load<Video>("vds\\cueva");
                    reproductorHistoria = new Reproductor(new VideoPlayer(), videoHistoria, 1);
                    break;
                case(4):
                    items.Add(new Item(Content.Load<Texture2D>("img\\itm\\tar"), new Vector2(864, 96), 4));
                    break;
            }
            // Steps right, left, down and up, each mzombie pixels long; direccion holds codes 0 to
            // 3 in the same order before any sorting.
            distancia2[0] = new Vector2(mzombie, 0);
            distancia2[1] = new Vector2(-mzombie, 0);
            distancia2[2] = new Vector2(0, mzombie);
            distancia2[3] = new Vector2(0, -mzombie);

            direccion[0] = 0;
            direccion[1] = 1;
            direccion[2] = 2;
            direccion[3] = 3;
            base.LoadContent();
            // The level video player is created after every other resource.
            reproductorNivel = new Reproductor(new VideoPlayer(), videoNivel, 1);
        }
        protected override void UnloadContent()
        {
            base.UnloadContent();
        }
        /// <summary>
        /// For levels 0 to 2 the story player must return true from Play() with activo false before
        /// the level player's Play() is even called, because &amp;&amp; stops at the first false;
        /// miUpdate runs only when both pass.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (nNivel == 0 || nNivel == 1 || nNivel == 2)
            {
                if (reproductorHistoria.Play()&&!reproductorHistoria.activo)
                    if (reproductorNivel.Play()&&!reproductorNivel.activo)
                    {
                        miUpdate(gameTime);
                    }

                // Back on either pad clears the story player's activo flag and stops its
                // VideoPlayer.
                if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Pressed)
                {
                    reproductorHistoria.activo = false;
                    reproductorHistoria.reproductor.Stop();
                }
            }

            else {
                
                    // Other levels gate miUpdate on the level video player alone.
                    if (reproductorNivel.Play()&&!reproductorNivel.activo)
                    {
                        miUpdate(gameTime);
                    }

            }
            // Runs whether or not miUpdate ran.
            base.Update(gameTime);
        }

        /// <summary>
        /// True when a point lies strictly between -1 and 1280 horizontally and between -1 and 720
        /// vertically; a zombie at x -0.5 still counts as on screen.
        /// </summary>
        private bool EnPantalla(Vector2 vector2)
        {
            if (vector2.X > -1 && vector2.X < 1280 && vector2.Y > -1 && vector2.Y < 720)
                return true;
            return false;
        }

        /// <summary>
        /// Turns one pad's state into a direction vector for player p and handles firing and weapon
        /// changes. The left stick counts only at full deflection, exactly 1 or -1, so partial
        /// tilts are ignored. Each pressed direction overwrites animy, so with up and right held
        /// the result is (1, -1) and animy ends as 2.
        /// </summary>
        public Vector2 AdminEntrada(GamePadState G, GameTime gameTime, int p)
        {
            float dx = 0, dy = 0;
            if (G.IsButtonDown(Buttons.DPadUp) || G.ThumbSticks.Left.Y == 1)
            {
                dy -= 1;
                players[p].animy = 3;
            }
            if (G.IsButtonDown(Buttons.DPadDown) || G.ThumbSticks.Left.Y == -1)
            {
                dy += 1;
                players[p].animy = 0;
            }
            if (G.IsButtonDown(Buttons.DPadLeft) || G.ThumbSticks.Left.X == -1)
            {
                dx -= 1;
                players[p].animy = 1;
            }
            if (G.IsButtonDown(Buttons.DPadRight) || G.ThumbSticks.Left.X == 1)
            {
                dx += 1;
                players[p].animy = 2;
            }
            // Any right stick deflection fires; holding the left trigger fully throws a grenade
            // instead of shooting, and shooting resets espaciogranada first.
            if (G.ThumbSticks.Right != Vector2.Zero)
            {
                if (G.Triggers.Left == 1)
                {
                    players[p].LanzarGranada(gameTime, G);
                }
                else
                {
                    players[p].espaciogranada = 0;
                    players[p].Shot(gameTime, G);
                }
            }
            else
                players[p].actualW.Stop();
            // Both shoulders can act in one call; the right shoulder runs last, so its result ends
            // in dano.
            if (G.IsButtonDown(Buttons.LeftShoulder))

                dano = players[p].cambiar_arma(1);
            if (G.IsButtonDown(Buttons.RightShoulder))
                dano = players[p].cambiar_arma(-1);
            // Each component is -1, 0 or 1, later scaled by 2.5 for the player and 4.5 for
            // scrolling.
            return new Vector2(dx, dy);
        }
        /// <summary>
        /// Draw order sets layering: map, pending spawns, zombies, players, items, then the pause
        /// text and game-over image on top.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {

            GraphicsDevice.Clear(new Color(67, 70, 70));
            spriteBatch.Begin();
            if (Activo == true)
            {

                mapa.Draw(gameTime);

                foreach (Instanciador inst in instanciarZ)
                {
                    inst.Draw(spriteBatch);
                }
                foreach (Instanciador inst in instanciarI)
                {
                    inst.Draw(spriteBatch);
                }
                foreach (Zombie zz in muertos)
                {
                    zz.Draw(gameTime);
                }
                foreach (Jugador jug in players)
                {
                    // Hands each player the debug font before it draws.
                    jug.dep = depurador;
                    jug.Draw(gameTime);
                }
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].Draw(spriteBatch);
                }

                // Paused text near the screen centre, at (626, 346).
                if (!jugando)
                    spriteBatch.DrawString(depurador, "PAUSA", new Vector2(1280 / 2 - 14, 720 / 2 - 14), Color.Red);
                if (jugadoresMuertos)
                    spriteBatch.Draw(gameOver, Vector2.Zero, Color.White);
            }
            // base.Draw runs while the sprite batch is still open.
            base.Draw(gameTime);
            spriteBatch.End();
            // Videos are drawn after the batch ends, stretched to the full 1280 by 720 screen; the
            // story video only exists for levels 0 to 2.
            reproductorNivel.Dibujar(spriteBatch,new Rectangle(0,0,1280,720));
            if(nNivel==0||nNivel==1||nNivel==2)
            reproductorHistoria.Dibujar(spriteBatch,new Rectangle(0,0,1280,720));
        }

        /// <summary>
        /// Builds the player sprite path from nombre, so "1" loads "img\chr\player1".
        /// </summary>
        public void AddJugador(Game game, Vector2 tamano, Vector2 posicion, String nombre, int numero)
        {
            players.Add(new Jugador(game, tamano, posicion, "img\\chr\\player"+nombre, 4, 12, "bala1",numero));
        }

        /// <summary>
        /// Steers zombie z toward players[target] for one step. Returns 0 when the zombie moved
        /// (crow, hit boss or accepted step) and -1 otherwise, including for an unhit boss and for
        /// a zombie with no open step.
        /// </summary>
        public int Moveria(int z)
        {
            // Crows skip tile checks and test both axes on their own, so they can move diagonally:
            // from (100, 100) toward (200, 50) they step along +x with code 2 and along -y with
            // code 3.
            if (muertos[z].iscuervo)
            {
                if (muertos[z].Posicion.X < players[muertos[z].target].Posicion.X)
                    muertos[z].Zombieia(2, new Vector2(mzombie, 0));
                if (muertos[z].Posicion.X > players[muertos[z].target].Posicion.X)
                    muertos[z].Zombieia(1, new Vector2(-mzombie, 0));
                if (muertos[z].Posicion.Y < players[muertos[z].target].Posicion.Y)
                    muertos[z].Zombieia(0, new Vector2(0, mzombie));
                if (muertos[z].Posicion.Y > players[muertos[z].target].Posicion.Y)
                    muertos[z].Zombieia(3, new Vector2(0, -mzombie));
                return 0;
            }
            else
            {
                if (muertos[z].isJefe)
                {
                    // After a bullet hit the boss traces the polar curve r = anguloPolar·√2·cos 2t
                    // around InicialJefe, only on stretches where cos 2t ≥ 0, so each phase covers
                    // one petal of a four-petal rose up to about 283 pixels long.
                    if (JefeGolpeado)
                    {
                        
                        float c2 = (float)Math.Cos(2 * t);
                        // Phase one advances t while cos 2t stays non-negative; pos starts true,
                        // so the first hit skips straight to phase two.
                        if (c2 >= 0 && pos != true)
                        {

                            muertos[z].Posicion.X = InicialJefe.X + anguloPolar * (float)Math.Sqrt(2) * c2 * (float)Math.Cos(t);
                            muertos[z].Posicion.Y = InicialJefe.Y + anguloPolar * (float)Math.Sqrt(2) * c2 * (float)Math.Sin(t);
                           
                            t += velocidad;
                            
                        }else
                        {
                                // Phase two walks t2 down from 3.92: 2·t2 ≈ 7.84 is just inside
                                // the non-negative range, which ends near t2 ≈ 2.36, so at 0.01
                                // per call a petal takes about 156 calls.
                                pos = true;
                                c2 = (float)Math.Cos(2 * t2);
                                if (pos == true && c2 >= 0 )
                                {

                                    muertos[z].Posicion.X = InicialJefe.X + anguloPolar * (float)Math.Sqrt(2) * c2 * (float)Math.Cos(t2);
                                    muertos[z].Posicion.Y = InicialJefe.Y + anguloPolar * (float)Math.Sqrt(2) * c2 * (float)Math.Sin(t2);
                                    t2 -= velocidad;
                                }
                                else
                                {
                                    // Resets both parameters and stops the movement until the next
                                    // hit. t = 5.51 gives 2t ≈ 11.02, just inside a non-negative
                                    // range, so the next hit draws one petal with t and then one
                                    // with t2.
                                    t = 5.51f;
                                    t2 = 3.92f;
                                    JefeGolpeado = false;
                                    pos = false;
                                }
                        }
                       
                        
                        // A moving boss returns here, skipping the normal step logic.
                        return 0;
                    }
                    
                    
                }
                // Normal zombies measure, for each candidate step, the distance from the stepped
                // position to the target. With m = 2, a zombie at (100, 100) and a target at (200,
                // 100) get 98 for right, about 100.02 for up and down, and 102 for left.
                if (!muertos[z].iscuervo && !muertos[z].isJefe)
                {
                    ds[0] = (float)Math.Sqrt(Math.Pow(players[muertos[z].target].Posicion.X - (muertos[z].Posicion.X + distancia2[0].X), 2)
                                  + Math.Pow(players[muertos[z].target].Posicion.Y - (muertos[z].Posicion.Y + distancia2[0].Y), 2));
                    ds[1] = (float)Math.Sqrt(Math.Pow(players[muertos[z].target].Posicion.X - (muertos[z].Posicion.X + distancia2[1].X), 2)
                                + Math.Pow(players[muertos[z].target].Posicion.Y - (muertos[z].Posicion.Y + distancia2[1].Y), 2));
                    ds[2] = (float)Math.Sqrt(Math.Pow(players[muertos[z].target].Posicion.X - (muertos[z].Posicion.X + distancia2[2].X), 2)
                               + Math.Pow(players[muertos[z].target].Posicion.Y - (muertos[z].Posicion.Y + distancia2[2].Y), 2));
                    ds[3] = (float)Math.Sqrt(Math.Pow(players[muertos[z].target].Posicion.X - (muertos[z].Posicion.X + distancia2[3].X), 2)
                             + Math.Pow(players[muertos[z].target].Posicion.Y - (muertos[z].Posicion.Y + distancia2[3].Y), 2));
                    // Sorting also reorders distancia2 and direccion, so the loop below tries
                    // steps from nearest to farthest.
                    ds = Ordenar(ds, 4);

                    for (int j = 0; j < 4; j++)
                    {
                        // Probes the tile ahead: position plus step times Centro, plus the camera
                        // offset, turned into a tile, with the step vector added to that tile
                        // coordinate.
                        posTile = mapa.Mapa.GetSquareAtPixel(new Vector2((muertos[z].Posicion.X + distancia2[j].X * muertos[z].Centro.X) + (int)Camara2D.Posicion.X,
                                   (muertos[z].Posicion.Y + distancia2[j].Y * muertos[z].Centro.Y) + (int)Camara2D.Posicion.Y) + distancia2[j]);
                        Tile t = mapa.Mapa.tileMapLayers[0].obtenerTile((int)posTile.X, (int)posTile.Y);
                        if (t.Colision == false)
                        {
                            // An open step is refused when it would put the zombie back on its
                            // anterior position while the target stands still, which stops
                            // two-step back-and-forth.
                            if (muertos[z].anterior != muertos[z].Posicion + distancia2[j] || players[muertos[z].target].Velocidad != Vector2.Zero)
                            {
                                muertos[z].Zombieia(direccion[j], distancia2[j]);
                                return 0;
                            }
                        }
                    }
                    // With all four steps blocked or refused the zombie is flagged to die;
                    // miUpdate calls Morir on it after its collision checks.
                    muertos[z].amorir = true;
                    cantidadZ--;
                    
                }
            }
            return -1;
        }
        /// <summary>
        /// Exchange sort of the first n entries of v into ascending order. It swaps distancia2 and
        /// direccion in the same places, and returns the same array it was given.
        /// </summary>
        private float[] Ordenar(float[] v, float n)
        {
            for (int i = 0; i < n; i++)
            {
                for (int j = i; j < n; j++)
                {
                    if (v[i] > v[j])
                    {
                        float temp = v[i];
                        v[i] = v[j];
                        v[j] = temp;

                        Vector2 td2 = distancia2[i];
                        distancia2[i] = distancia2[j];
                        distancia2[j] = td2;

                        int td = direccion[i];
                        direccion[i] = direccion[j];
                        direccion[j] = td;
                    }
                }
            }
            return v;
        }
        public override string ToString()
        {
            return "";
        }

        /// <summary>
        /// Spawns one zombie for the current level when fewer than n zombies exist both in play and
        /// pending; OP 1, used by boss hits, allows 100, and any other value allows 30.
        /// </summary>
        public void Generar_Zombies(int OP, GameTime gameTime)
        {
            int n=0;
            if (OP == 1) n = 100;
            else n = 30;
                if (muertos.Count < n
                    && instanciarZ.Count < n)
                {
                    GamePad.SetVibration(PlayerIndex.One, 0, 0);
                    // r ends at 1 minus the number of Tipo 4 items on the map, so it differs from
                    // 1 while the key item lies there; after pickup only level 4 keeps spawning.
                    int r = 1;
                    foreach (Item i in items)
                    {
                        if (i.Tipo == 4)
                            r--;
                    }
                    if (r != 1 || nNivel == 4)
                    {

                        // Sprite ranges per level: 1 to 12 for levels 0, 2 and 4, and 12 to 17 for
                        // level 1.
                        switch (nNivel)
                        {
                            case (0):
                                Addzombie(1, 12,gameTime);
                                break;
                            case (1):
                                Addzombie(12, 17, gameTime);
                                break;
                            case (2):
                                Addzombie(1, 12, gameTime);
                                break;
                            case (3):
                                oldAddzombie(1000, 0);
                                break;
                            case (4):
                                Addzombie(1, 12, gameTime);
                                break;
                        }
                    }

                }
        }
        /// <summary>
        /// Queues one zombie behind a spawn effect. Attempts are throttled to one per 0.1 s of
        /// accumulated time, except on level 4, where every call tries.
        /// </summary>
        public void Addzombie(int z1, int z2, GameTime gameTime)
        {
            float cant = (float)gameTime.ElapsedGameTime.TotalSeconds;
            tiempoParaActualFrame += cant;
            if (tiempoParaActualFrame > 0.1f || nNivel==4)
            {
                tiempoParaActualFrame = 0.0f;
                // z1 1000 adds the boss directly at (600, 200) and records that point as
                // InicialJefe.
                if (z1 == 1000)
                {
                    muertos.Add(new Zombie(game, new Vector2(32, 32), new Vector2(600, 200), "img\\chr\\zombie2", 3, 1200,pnum));
                    InicialJefe = new Vector2(600, 200);
                    muertos[muertos.Count - 1].isJefe = true;
                }
                else
                {
                    // Cycles ztipo from z1 up to z2 and wraps: with 1 and 12 it runs 11, 12, 1.
                    // ztipo advances even when the tile chosen below is solid and nothing spawns.
                    if (ztipo < z2)
                        ztipo++;
                    else
                        ztipo = z1;
                    // Random.Next excludes its upper bound, so x is 6 to 29 and y is 6 to 14; the
                    // zombie is placed at 32 times those values.
                    int x = gen.Next(6, 30), y = gen.Next(6, 15);
                    Tile t = mapa.Mapa.tileMapLayers[0].obtenerTile(x, y);
                    if (t.Colision == false)
                    {
                        // With two players pnum alternates 1, 0, 1 and so on, starting from its
                        // initial 0, so targets are split between players; with one player it
                        // stays 0.
                        if (players.Count == 2)
                        {
                            pnum++;
                            if (pnum == 2)
                                pnum = 0;
                        }
                        else
                            pnum = 0;
                        instanciarZ.Add(new Instanciador(instaz,new Vector2(240,50),5,new Vector2(x * 32, y * 32),new Zombie(game, new Vector2(32, 32), new Vector2(x * 32, y * 32), "img\\chr\\zombie" + ztipo, 3, 80,pnum)));
                        // Sprite 16 marks the zombie as a crow, which Moveria moves without tile
                        // checks.
                        if (ztipo == 16)
                            instanciarZ[instanciarZ.Count-1].ainstanciar.iscuervo = true;
                        instanciarZ[instanciarZ.Count - 1].ainstanciar.isJefe = false;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a zombie straight into muertos with no spawn effect and no timer; otherwise it
        /// follows the same sprite cycle, random tile, solid-tile skip and target choice as
        /// Addzombie.
        /// </summary>
        public void oldAddzombie(int z1, int z2)
        {
            if (z1 == 1000)
            {
                muertos.Add(new Zombie(game, new Vector2(32, 32), new Vector2(600, 200), "img\\chr\\zombie2", 3, 1200, pnum));
                InicialJefe = new Vector2(600, 200);
                muertos[muertos.Count - 1].isJefe = true;
            }
            else
            {
                if (ztipo < z2)
                    ztipo++;
                else
                    ztipo = z1;
                int x = gen.Next(6, 30), y = gen.Next(6, 15);
                Tile t = mapa.Mapa.tileMapLayers[0].obtenerTile(x, y);
                if (t.Colision == false)
                {
                    if (players.Count == 2)
                    {
                        pnum++;
                        if (pnum == 2)
                            pnum = 0;
                    }
                    else
                        pnum = 0;
                    muertos.Add(new Zombie(game, new Vector2(32, 32), new Vector2(x * 32, y * 32), "img\\chr\\zombie" + ztipo, 3, 80, pnum));
                    if (ztipo == 16)
                        muertos[muertos.Count - 1].iscuervo = true;
                    muertos[muertos.Count - 1].isJefe = false;
                }
            }
        }
        /// <summary>
        /// Reports whether shifting both players by dist keeps each strictly inside -1 to 1281 and
        /// -1 to 721. It is always true with one player or when either of two players has a tipo
        /// other than 0.
        /// </summary>
        public bool Jen_pantalla(Vector2 dist)
        {
            if (players.Count == 2)
            {
                if (players[0].tipo != 0 || players[1].tipo != 0)
                    return true;
                return
                    (players[0].Posicion.X + dist.X > -1 && players[0].Posicion.X + dist.X < 1281 &&
                     players[0].Posicion.Y + dist.Y > -1 && players[0].Posicion.Y + dist.Y < 721) &&
                    (players[1].Posicion.X + dist.X > -1 && players[1].Posicion.X + dist.X < 1281 &&
                     players[1].Posicion.Y + dist.Y > -1 && players[1].Posicion.Y + dist.Y < 721);
            }
            return true;
        }
        /// <summary>
        /// Scrolls the camera along each axis where the map exceeds the 1280 by 720 screen and both
        /// players stay visible, then records per axis whether it moved.
        /// </summary>
        public void AdminCam(Vector2 dist)
        {
            // Objects shift by -4.5·dist when the camera moves, so that shift is tested first; a
            // player at x 3 moving right would land at -1.5, which blocks the scroll.
            jmcam = Jen_pantalla(-1 * dist * 4.5f);
            if (mapa.Mapa.tamanoPantalla.X > 1280 && jmcam)
            {
                // The bound test uses the unscaled step: with posicion.X at 222.5, limCamX 223 and
                // dist.X 1, 223.5 fails and the x flag goes false.
                if (Camara2D.posicion.X + dist.X > -1 && Camara2D.posicion.X + dist.X < limCamX)
                {
                    // Moves by the field distancia rather than the parameter; miUpdate passes
                    // distancia as dist, so both hold the same value.
                    Camara2D.MoverEjeX(distancia.X * 4.5f);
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
                    Camara2D.MoverEjeY(distancia.Y * 4.5f);
                    mapa.camaraCambiada();
                    camara_activay = true;
                }
                else
                    camara_activay = false;
            }
            else
                camara_activay = false;


        }
        /// <summary>
        /// One frame of play. Pause and game over are checked first; then each player still in play
        /// runs input, scrolling and all object updates, so with two players the zombie loop runs
        /// twice per frame and pasadas halves its movement.
        /// </summary>
        public void miUpdate(GameTime gameTime)
        {
            if (Activo == true)
            {
                // Reseeds gen from the frame's elapsed milliseconds times a fresh random value.
                gen = new Random(gameTime.ElapsedGameTime.Milliseconds * new Random().Next());
                delay += gameTime.ElapsedGameTime.Milliseconds;
                if (delay > tiempoVerificar)
                {
                    delay = 0;
                    if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed)
                        jugando = !jugando;
                    if (GamePad.GetState(PlayerIndex.Two).Buttons.Start == ButtonState.Pressed)
                        jugando = !jugando;
                }
                // A player whose tipo is not 0 is out of play; the game is over when every player
                // is out.
                if (players.Count == 2)
                {
                    if (players[0].tipo != 0 && players[1].tipo != 0)
                        jugadoresMuertos = true;
                }
                else
                {
                    if (players[0].tipo != 0)
                        jugadoresMuertos = true;
                }
                if (jugadoresMuertos == false)
                {
                    if (jugando)
                    {
                        // Everything below runs once per player; the zombie, bullet and grenade
                        // checks therefore test each zombie against each player on that player's
                        // pass.
                        for (int j = 0; j < players.Count; j++)
                        {
                            // cantidadZ restarts from the list size on every player pass.
                            cantidadZ=muertos.Count;
                            if (players.Count == 2)
                            {
                                if (j == 0)
                                    otroj = 1;
                                else
                                    otroj = 0;
                            }
                            if (players[j].tipo == 0)
                            {
                                if (j == 0)
                                    distancia = AdminEntrada(GamePad.GetState(PlayerIndex.One, GamePadDeadZone.Circular), gameTime, j);
                                else
                                    distancia = AdminEntrada(GamePad.GetState(PlayerIndex.Two), gameTime, j);
                                // Probes the tile the player would enter; if it is solid, conti is
                                // true and neither the player nor the camera nor any object moves
                                // this pass.
                                posTile = mapa.Mapa.GetSquareAtPixel(new Vector2((players[j].Posicion.X + distancia.X * players[j].Centro.X) + (int)Camara2D.Posicion.X,
                                    (players[j].Posicion.Y + distancia.Y * players[j].Centro.Y) + (int)Camara2D.Posicion.Y) + distancia);
                                Tile tile = mapa.Mapa.tileMapLayers[0].obtenerTile((int)posTile.X, (int)posTile.Y);
                                bool conti = tile.Colision;

                                if (players.Count == 2)
                                {
                                    if (conti == false)
                                    {
                                        // In two-player mode the camera scroll is paid for by
                                        // pushing the other player back by 4.5·distancia on each
                                        // scrolled axis, but only if the tile behind that player
                                        // is open.
                                        AdminCam(distancia);
                                        Vector2 q2 = -1 * distancia;
                                        posTile = mapa.Mapa.GetSquareAtPixel(new Vector2((players[otroj].Posicion.X + q2.X * players[otroj].Centro.X) + (int)Camara2D.Posicion.X,
                                            (players[otroj].Posicion.Y + q2.Y * players[otroj].Centro.Y) + (int)Camara2D.Posicion.Y) + q2);
                                        Tile t2 = mapa.Mapa.tileMapLayers[0].obtenerTile((int)posTile.X, (int)posTile.Y);
                                        if (t2.Colision == false)
                                        {
                                            if (mapa.Mapa.tamanoPantalla.X > 1280 && camara_activax)
                                            {
                                                players[otroj].Posicion.X -= distancia.X * 4.5f;
                                                players[otroj].Reacomodar();
                                            }
                                            if (mapa.Mapa.tamanoPantalla.Y > 720 && camara_activay)
                                            {
                                                players[otroj].Posicion.Y -= distancia.Y * 4.5f;
                                                players[otroj].Reacomodar();
                                            }
                                        }
                                        // The active player is given 2.5·distancia through Mover,
                                        // then pulled back by distancia on each axis the camera
                                        // scrolled.
                                        players[j].Mover(distancia * 2.5f);

                                        if (mapa.Mapa.tamanoPantalla.X > 1280 && camara_activax)
                                        {
                                            players[j].Posicion.X -= distancia.X;
                                            players[j].Reacomodar();
                                        }
                                        if (mapa.Mapa.tamanoPantalla.Y > 720 && camara_activay)
                                        {
                                            players[j].Posicion.Y -= distancia.Y;
                                            players[j].Reacomodar();
                                        }
                                    }
                                }
                                else
                                {
                                    if (conti == false)
                                    {
                                        AdminCam(distancia);
                                        players[j].Mover(distancia * 2.5f);
                                        if (mapa.Mapa.tamanoPantalla.X > 1280 && camara_activax)
                                        {
                                            players[j].Posicion.X -= distancia.X;
                                            players[j].Reacomodar();
                                        }
                                        if (mapa.Mapa.tamanoPantalla.Y > 720 && camara_activay)
                                        {
                                            players[j].Posicion.Y -= distancia.Y;
                                            players[j].Reacomodar();
                                        }

                                    }
                                }
                                // Finished spawn effects hand their zombie to muertos; removing at
                                // i and then decrementing i keeps the next entry from being
                                // skipped. Pending ones shift by 4.98·distancia while the camera
                                // scrolls.
                                for (int i = 0; i < instanciarZ.Count; i++)
                                {
                                    if (instanciarZ[i].Update(gameTime))
                                    {
                                        muertos.Add(instanciarZ[i].ainstanciar);
                                        instanciarZ.RemoveAt(i);
                                        i--;
                                    }
                                    else
                                    {
                                        if (mapa.Mapa.tamanoPantalla.X > 1280 && camara_activax)
                                        {
                                            if (conti == false)
                                            {
                                                instanciarZ[i].posicion.X -= distancia.X * 4.98f;
                                            }
                                        }
                                        if (mapa.Mapa.tamanoPantalla.Y > 720 && camara_activay)
                                        {
                                            if (conti == false)
                                            {

                                                instanciarZ[i].posicion.Y -= distancia.Y * 4.98f;
                                            }
                                        }
                                    }
                                }
                                // Pending drops shift with the camera before their Update, and
                                // move into items once it returns true.
                                for (int i = 0; i < instanciarI.Count; i++)
                                {
                                    if (conti == false)
                                    {
                                        if (mapa.Mapa.tamanoPantalla.X > 1280 && camara_activax)
                                        {
                                            instanciarI[i].posicion.X -= distancia.X * 4.5f;
                                        }
                                        if (mapa.Mapa.tamanoPantalla.Y > 720 && camara_activay)
                                        {
                                            instanciarI[i].posicion.Y -= distancia.Y * 4.5f;
                                        }
                                    }
                                    if (instanciarI[i].Update(gameTime, true))
                                    {
                                        items.Add(instanciarI[i].item);
                                        instanciarI.RemoveAt(i);
                                        i--;
                                    }
                                }
                                // The player updates after pending spawns and drops, before
                                // pickups are checked.
                                players[j].Update(gameTime);
                                // Items shift with the camera, then are tested for pickup;
                                // Colision3 returns -1 for no pickup, and any other result becomes
                                // dano.
                                for (int i = 0; i < items.Count; i++)
                                {
                                    if (conti == false)
                                    {
                                        if (mapa.Mapa.tamanoPantalla.X > 1280 && camara_activax)
                                        {
                                            items[i].Posicion.X -= distancia.X * 4.5f;
                                            items[i].Reacomodar();
                                        }
                                        if (mapa.Mapa.tamanoPantalla.Y > 720 && camara_activay)
                                        {
                                            items[i].Posicion.Y -= distancia.Y * 4.5f;
                                            items[i].Reacomodar();
                                        }
                                    }
                                    items[i].Update();
                                    int it = players[j].Colision3(items[i]);
                                    if (it != -1)
                                    {
                                        dano = it;
                                        // Tipo 1 and 2 go into the inventory, and Tipo 4 (the key
                                        // item) clears itemEx; every picked item leaves the map.
                                        if (items[i].Tipo < 3)
                                            players[j].inventario.Add(items[i]);
                                        if (items[i].Tipo == 4)
                                            itemEx = false;
                                        items.RemoveAt(i);
                                        i--;
                                    }
                                }
                                // Grenade emitters always shift with the camera; exploded grenades
                                // shift their particles, and unexploded ones shift the grenade
                                // itself.
                                for (int v = 0; v < players[j].lstgranadas.Count; v++)
                                {
                                    if (conti == false)
                                    {
                                        if (mapa.Mapa.tamanoPantalla.X > 1280 && camara_activax)
                                        {
                                            players[j].lstgranadas[v].Explosion.PosicionEmisor.X -= distancia.X * 4.5f;
                                        }
                                        if (mapa.Mapa.tamanoPantalla.Y > 720 && camara_activay)
                                        {
                                            players[j].lstgranadas[v].Explosion.PosicionEmisor.Y -= distancia.Y * 4.5f;
                                        }
                                    }
                                    if (players[j].lstgranadas[v].explotada)
                                    {
                                        for (int g = 0; g < players[j].lstgranadas[v].Explosion.particulas.Count; g++)
                                        {
                                            if (conti == false)
                                            {
                                                if (mapa.Mapa.tamanoPantalla.X > 1280 && camara_activax)
                                                {
                                                    players[j].lstgranadas[v].Explosion.particulas[g].Posicion.X -= distancia.X * 4.5f;
                                                }
                                                if (mapa.Mapa.tamanoPantalla.Y > 720 && camara_activay)
                                                {
                                                    players[j].lstgranadas[v].Explosion.particulas[g].Posicion.Y -= distancia.Y * 4.5f;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (conti == false)
                                        {
                                            if (mapa.Mapa.tamanoPantalla.X > 1280 && camara_activax)
                                            {
                                                players[j].lstgranadas[v].Posicion.X -= distancia.X * 4.5f;
                                                players[j].lstgranadas[v].Reacomodar();
                                            }
                                            if (mapa.Mapa.tamanoPantalla.Y > 720 && camara_activay)
                                            {
                                                players[j].lstgranadas[v].Posicion.Y -= distancia.Y * 4.5f;
                                                players[j].lstgranadas[v].Reacomodar();
                                            }
                                        }
                                    }
                                }
                                // Bullets are shifted with the camera first, so the wall test
                                // below uses their scrolled positions.
                                for (int i = 0; i < players[j].bullets.Count; i++)
                                {
                                    if (conti == false)
                                    {
                                        if (mapa.Mapa.tamanoPantalla.X > 1280 && camara_activax)
                                        {
                                            players[j].bullets[i].Posicion.X -= distancia.X * 4.5f;
                                        }
                                        if (mapa.Mapa.tamanoPantalla.Y > 720 && camara_activay)
                                        {
                                            players[j].bullets[i].Posicion.Y -= distancia.Y * 4.5f;
                                        }
                                    }
                                }
                                // Removes any bullet whose next tile along its Direction is solid;
                                // RemoveAt(i--) removes at i and steps back so the loop does not
                                // skip an entry.
                                for (int i = 0; i < players[j].bullets.Count; i++)
                                {
                                    Vector2 p = mapa.Mapa.GetSquareAtPixel(new Vector2((players[j].bullets[i].Posicion.X + players[j].bullets[i].Direction.X * players[j].bullets[i].Centro.X) + (int)Camara2D.Posicion.X,
                                   (players[j].bullets[i].Posicion.Y + players[j].bullets[i].Direction.Y * players[j].bullets[i].Centro.Y) + (int)Camara2D.Posicion.Y) + players[j].bullets[i].Direction);
                                    Tile t = mapa.Mapa.tileMapLayers[0].obtenerTile((int)p.X, (int)p.Y);
                                    if (t.Colision)
                                        players[j].bullets.RemoveAt(i--);
                                }
                                // Each zombie is retargeted, shifted, moved, then tested against
                                // the player, bullets and grenades.
                                for (int i = 0; i < muertos.Count; i++)
                                {
                                    // With two players, a zombie whose target is out of play
                                    // switches to the other player.
                                    if (players.Count == 2)
                                        if (players[muertos[i].target].tipo != 0)
                                            if (muertos[i].target == 0)
                                                muertos[i].target = 1;
                                            else
                                                muertos[i].target = 0;

                                    if (conti == false)
                                    {
                                        if (mapa.Mapa.tamanoPantalla.X > 1280 && camara_activax)
                                        {
                                            muertos[i].Posicion.X -= distancia.X * 4.5f;
                                            muertos[i].Reacomodar();
                                        }
                                        if (mapa.Mapa.tamanoPantalla.Y > 720 && camara_activay)
                                        {
                                            muertos[i].Posicion.Y -= distancia.Y * 4.5f;
                                            muertos[i].Reacomodar();
                                        }
                                    }
                                    // With two players pasadas alternates 1 and 2 across passes,
                                    // so zombies move and update only on the even pass, once per
                                    // frame; with one player they move every pass.
                                    if (pasadas % 2 == 0 || players.Count == 1)
                                    {
                                        if (muertos[i].tipo == 1)
                                        {
                                            Moveria(i);
                                        }
                                        muertos[i].Update(gameTime);
                                    }
                                    // Only live zombies (tipo 1) collide; any other tipo is
                                    // counted as dying below.
                                    if (muertos[i].tipo == 1)
                                    {
                                        muertos[i].dano = dano;
                                        // Touching a player costs 20 points and marks the player
                                        // hurt; a normal zombie dies on contact, while the boss
                                        // survives.
                                        if (players[j].Colision(muertos[i]))
                                        {
                                            players[j].dano_recibido++;
                                            players[j].herido = Color.Red;
                                            if (!muertos[i].isJefe)
                                            {
                                                muertos[i].Morir();
                                               cantidadZ--;
                                                muertos[i].repDano();
                                            }
                                            players[j].puntos = players[j].puntos - 20;
                                        }
                                        // While the key item is still unclaimed, live non-boss
                                        // zombies that leave the screen are deleted; continue
                                        // skips the rest of that zombie's checks.
                                        if (itemEx)
                                            if (!EnPantalla(muertos[i].Posicion) && muertos[i].isJefe == false)
                                            {
                                                muertos.RemoveAt(i);
                                                i--;
                                                continue;
                                            }
                                        // At most one bullet is handled per zombie per pass
                                        // because both branches break.
                                        for (int t = 0; t < players[j].bullets.Count; t++)
                                        {
                                            int b = muertos[i].Colision2(players[j].bullets[t]);
                                            // Colision2 result 0 is a kill. Drops depend on the
                                            // player's kill count: a kit every 25 kills, a shotgun
                                            // at 20, an SMG at 40 and grenades at 60, so kill 50
                                            // gives only a kit.
                                            if (b == 0)
                                            {
                                                muertos[i].damaged.Play();
                                                players[j].zombiesmuertos++;
                                                if (players[j].zombiesmuertos % 25 == 0)
                                                    instanciarI.Add(new Instanciador(instai, new Vector2(450, 36), 5, muertos[i].Posicion, new Item(kit, muertos[i].Posicion, 3)));
                                                if (players[j].zombiesmuertos == 20)
                                                    instanciarI.Add(new Instanciador(instai, new Vector2(450, 36), 5, muertos[i].Posicion, new Item(escopeta, muertos[i].Posicion, 1)));
                                                if (players[j].zombiesmuertos == 40)
                                                    instanciarI.Add(new Instanciador(instai, new Vector2(450, 36), 5, muertos[i].Posicion, new Item(smg, muertos[i].Posicion, 2)));
                                                if (players[j].zombiesmuertos == 60)
                                                    instanciarI.Add(new Instanciador(instai, new Vector2(450, 36), 5, muertos[i].Posicion, new Item(granada, muertos[i].Posicion, 5)));
                                                players[j].puntos = players[j].puntos + 100;
                                                break;
                                            }
                                            // Result 1 consumes the bullet. A bullet hitting the
                                            // boss makes nine spawn attempts with the cap of 100;
                                            // on level 4 Addzombie skips its timer, so all nine
                                            // may spawn unless their tiles are solid.
                                            if (b == 1)
                                            {
                                                players[j].bullets.RemoveAt(t);
                                                players[j].balas_disparadas++;
                                                muertos[i].herido = Color.Red;
                                                if (muertos[i].isJefe)
                                                {
                                                    Generar_Zombies(1,gameTime);
                                                    Generar_Zombies(1, gameTime);
                                                    Generar_Zombies(1, gameTime);
                                                    Generar_Zombies(1, gameTime);
                                                    Generar_Zombies(1, gameTime);
                                                    Generar_Zombies(1, gameTime);
                                                    Generar_Zombies(1, gameTime);
                                                    Generar_Zombies(1, gameTime);
                                                    Generar_Zombies(1, gameTime);
                                                    JefeGolpeado = true;
                                                    
                                                }
                                                break;
                                            }
                                        }
                                        // Exploded grenades score each particle that Colision5
                                        // reports, with 100 points per hit; an unexploded grenade
                                        // touching a zombie explodes at its own position and kills
                                        // that zombie.
                                        for (int t = 0; t < players[j].lstgranadas.Count; t++)
                                        {
                                            if (players[j].lstgranadas[t].explotada)
                                            {
                                                for (int z = 0; z < players[j].lstgranadas[t].Explosion.particulas.Count; z++)
                                                {
                                                    if (muertos[i].Colision5(players[j].lstgranadas[t].Explosion.particulas[z]))
                                                    {
                                                        players[j].zombiesmuertos++;
                                                        players[j].puntos = players[j].puntos + 100;
                                                    }
                                                }
                                            }
                                            else
                                                if (muertos[i].Colision4(players[j].lstgranadas[t]))
                                                {
                                                    players[j].lstgranadas[t].Explosion.PosicionEmisor = players[j].lstgranadas[t].Posicion;
                                                    players[j].lstgranadas[t].explotada = true;
                                                    // The explosion sound starts if it is stopped and is
                                                    // stopped if it is already playing.
                                                    if (players[j].explosion.State == SoundState.Stopped)
                                                    {
                                                        players[j].explosion.Play();
                                                    }
                                                    else
                                                        players[j].explosion.Stop();
                                                    muertos[i].Morir();
                                                    cantidadZ--;
                                                }
                                        }
                                        // Zombies that Moveria flagged as stuck die here, after
                                        // their collision checks.
                                        if(muertos[i].amorir)
                                            muertos[i].Morir();
                                    }
                                    else
                                    {
                                        // Dying zombies stay in the list until pasado passes 3.1,
                                        // then are removed.
                                        if (muertos[i].pasado > 3.1f)
                                        {
                                            muertos.RemoveAt(i);
                                            i--;
                                        }
                                    }
                                }
                                // When either of two players is out, pasadas is forced to 2 so the
                                // remaining player's single pass still moves zombies; it wraps
                                // from 3 back to 1.
                                if (players.Count == 2)
                                {
                                    if (players[0].tipo != 0 || players[1].tipo != 0)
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
                            }
                            else
                                GamePad.SetVibration(PlayerIndex.One, 0, 0);
                            // Regular spawning runs once per player on each frame, including for a
                            // player who is out; on the boss level only boss hits spawn zombies.
                            if (JefeFinal == false)
                                Generar_Zombies(0, gameTime);
                        }
                        // The map updates only while unpaused and not game over.
                        mapa.Update(gameTime);
                    }
                    else
                        GamePad.SetVibration(PlayerIndex.One, 0, 0);
                }
                else
                {
                    // After a game over, B on either pad ends the level by clearing Activo.
                    if (GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).Buttons.B == ButtonState.Pressed)
                        Activo = false;
                }
            }
        }
    }
}
