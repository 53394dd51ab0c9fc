/*
 * Shared base for every on-screen character, player or enemy, as an XNA drawable component that
 * moves a sprite, animates it from a list of frame rectangles and keeps a bounding box in step
 * with its position. The constructor that runs sets tipo (0 for a player, 1 for an enemy), and
 * Update, Draw and LoadContent branch on it; Morir switches it to 3 to play a death animation. For
 * players, Update advances their own bullets and grenades, Shot and LanzarGranada spawn them on
 * timers, and the weapon methods swap fire rate, bullet speed, lifetime, damage and firing sound.
 * Subclasses supply the collision checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace ralroro
{
    /// <summary>
    /// Abstract; each subclass must implement the five collision overloads below.
    /// </summary>
    public abstract class Personajes : DrawableGameComponent
    {

        #region Atributos

        /// <summary>
        /// Counts bullets that Update removes after their lifetime ran out, so it grows when
        /// bullets expire, not at the moment of firing.
        /// </summary>
        public int balas_disparadas = 0;

        public int numero;
        /// <summary>
        /// Draw places the sprite centre here because it uses Centro as origin, while the bounds
        /// are built with this point as the top-left corner.
        /// </summary>
        public Vector2 Posicion;
        protected Vector2 velocidad;
        /// <summary>
        /// Position held before the last Mover call.
        /// </summary>
        public Vector2 anterior;
        public float volumen = 0.3f;
        /// <summary>
        /// Sprite sheet row that Draw reads from; the row's top edge is animy * Tamano.Y.
        /// </summary>
        public int animy;
        public string arma;
        /// <summary>
        /// 0 for a player, 1 for an enemy, 3 after Morir; which constructor runs decides the
        /// starting value.
        /// </summary>
        public int tipo;
        /// <summary>
        /// Tint passed to Draw; Draw turns Red back to White once tiempoherido reaches desangrar.
        /// </summary>
        public Color herido;
        /// <summary>
        /// Length in milliseconds of the hurt cycle in Draw: 600 for players, 400 for enemies.
        /// </summary>
        public int desangrar;
        public int puntos = 0;
        public int zombiesmuertos = 0;
        public int botiquines_usados = 0;
        public int dano_recibido = 0;
        public string nombre;
        public List<Item> inventario = new List<Item>();

        private BoundingBox bound;
        public int target;

        public ContentManager Content;
        private SpriteBatch spriteBatch;
        public SpriteFont dep;
        public Texture2D granada;
        public Texture2D bala;
        public Texture2D fire;

        public String balatex;

        /// <summary>
        /// One health texture per point of Salud at load time; Draw picks lstvidas[Salud - 1], so
        /// Salud must stay from 1 up to this count.
        /// </summary>
        public List<Texture2D> lstvidas = new List<Texture2D>();
        public List<Granada> lstgranadas = new List<Granada>();

        public int dano = 1;
        /// <summary>
        /// While false, Jugador.Colision deals no damage; Draw sets it back to true at the end of
        /// each hurt cycle.
        /// </summary>
        public bool herirse = true;
        public int tiempoherido = 0;

        public int tiempodisparando = 0;
        public int frameActual = 0;

        /// <summary>
        /// Index into inventario of the weapon shown on the HUD.
        /// </summary>
        public int armaselc = 0;

        //ELEMENTOS A UTILIZAR
        public SoundEffect escopetaW;
        /// <summary>
        /// Sound instance of the current weapon; every weapon method disposes it and creates a new
        /// one, so it must exist before any of them runs.
        /// </summary>
        public Microsoft.Xna.Framework.Audio.SoundEffectInstance actualW;
        public SoundEffect gunW;
        public SoundEffect smgW;
        public SoundEffect damaged;
        /// <summary>
        /// Hurt sound instance; Morir replaces it with the death sound.
        /// </summary>
        public SoundEffectInstance instaciaefectos;
        public SoundEffect muerto;

        public SoundEffect granadaS;
        public SoundEffectInstance explosion;

        #endregion

        #region Propiedades

        private Texture2D textura;
        public Texture2D Textura
        {
            get { return textura; }
            set
            {
                textura = value;
            }
        }
        public Vector2 Velocidad
        {
            get { return velocidad; }
            set
            {
                velocidad = value;
            }
        }

        private Vector2 tamano;

        public Vector2 Tamano
        {
            get { return tamano; }
            set { tamano = value; }
        }

        public BoundingBox Bound
        {
            get { return bound; }
            set
            {
                bound = value;
            }
        }

        private string nombreImagen;
        public string NombreImagen
        {
            get { return nombreImagen; }
            set
            {
                nombreImagen = value;
            }
        }

        public bool amorir = false;
        public bool iscuervo = false;

        private int salud;
        public int Salud
        {
            get { return salud; }
            set { salud = value; }
        }

        private int vidas;
        public int Vidas
        {
            get { return vidas; }
            set { vidas = value; }
        }

        public Vector2 Centro
        {
            // Half of the first frame's size with integer division, e.g. a 33x48 frame gives (16,
            // 24); Draw uses it as the origin.
            get { return new Vector2(AnchoFrame / 2, AltoFrame / 2); }
        }

        private float speed;
        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        public int AnchoFrame
        {
            // Needs at least one rectangle in frames, or reading this throws.
            get { return frames[0].Width; }
        }

        public int AltoFrame
        {
            get { return frames[0].Height; }
        }

        public int Frame
        {
            get { return frameActual; }
            set
            {
                // Clamped to a valid frame index, e.g. with 4 frames a value of 9 becomes 3 and -2
                // becomes 0.
                frameActual = (int)MathHelper.Clamp(
                    value, 0, frames.Count - 1);
            }
        }

        public float TiempoFrame
        {
            get { return tiempoframe; }
            set
            {
                // Negative durations are stored as 0.
                tiempoframe = MathHelper.Max(0, value);
            }
        }

        public Rectangle Fuente
        {
            get { return frames[frameActual]; }
        }

        public bool granadasActivas = false;

        public bool isJefe = false;
        #endregion

        #region Manejadores de colisiones render y tal
        public abstract bool Colision(Personajes otro);
        public abstract int Colision2(Bala otro);
        public abstract int Colision3(Item otro);
        public abstract bool Colision4(Granada otro);
        public abstract bool Colision5(Particula otro);
        #endregion

        //aquí se hacen las validaciones de balas y para el tipo de enemigo o jugador
        public List<Bala> bullets = new List<Bala>();
        /// <summary>
        /// Milliseconds required between shots: gun 100, smg 50, escopeta 700.
        /// </summary>
        public int timeBetweenShots = 100;
        public int shotTimer = 0;
        /// <summary>
        /// Bullet lifetime passed to each new Bala.
        /// </summary>
        public int activebullet = 800;
        public int bullspeed = 8;

        public float pasado = 0f;

        public List<Rectangle> frames = new List<Rectangle>();
        /// <summary>
        /// Seconds each animation frame stays on screen.
        /// </summary>
        public float tiempoframe = 0.100f;
        public float tiempoParaActualFrame = 0;
        public bool Activo = false;
        public bool Animado = false;
        /// <summary>
        /// Milliseconds gathered since the last grenade throw.
        /// </summary>
        public int tirargranada=0;
        /// <summary>
        /// Gap required before the next throw; it starts at 0 so the first throw is immediate, then
        /// LanzarGranada sets it to 800.
        /// </summary>
        public int espaciogranada=0;

        /// <summary>
        /// Player constructor: the vidas argument becomes Salud, while Vidas always starts at 3;
        /// bounds are inset 5 pixels per side, e.g. size 40x40 at (100,100) gives a box from
        /// (105,105) to (135,135).
        /// </summary>
        public Personajes(Game game, Vector2 tamano,
                Vector2 posicion, int vidas, String textbala, int _numero)
            : base(game) // constructor 
        {
            numero = _numero;
            tipo = 0;
            balatex = textbala;
            Salud = vidas;
            Vidas = 3;
            Content = (ContentManager)Game.Services.GetService(
                typeof(ContentManager));
            spriteBatch = (SpriteBatch)Game.Services.GetService(
                 typeof(SpriteBatch));
            Tamano = tamano;
            Posicion = posicion;

            anterior = posicion;

            Vector3 min = new Vector3(Posicion.X + 5, Posicion.Y + 5, 0);
            Vector3 max = new Vector3(Posicion.X + Tamano.X - 5, Posicion.Y + Tamano.Y - 5, 0);

            bound = new BoundingBox(min, max);

            arma = "Pistola 9mm";
            herido = Color.White;
            nombre = "Player " + numero;

            desangrar = 600;
        }

        /// <summary>
        /// Enemy constructor: bounds cover the full size with no inset until the first Update
        /// rebuilds them inset; a salud of exactly 8000 sets isJefe.
        /// </summary>
        public Personajes(Game game, Vector2 tamano,
               Vector2 posicion, int salud)
            : base(game) // constructor 
        {
            tipo = 1;
            Salud = salud;
            Content = (ContentManager)Game.Services.GetService(
                typeof(ContentManager));
            spriteBatch = (SpriteBatch)Game.Services.GetService(
                 typeof(SpriteBatch));
            Tamano = tamano;
            Posicion = posicion;

            anterior = posicion;

            Vector3 min = new Vector3(Posicion.X, Posicion.Y, 0);
            Vector3 max = new Vector3(Posicion.X + Tamano.X, Posicion.Y + Tamano.Y, 0);

            bound = new BoundingBox(min, max);

            herido = Color.White;
            desangrar = 400;
            if ( this.Salud == 8000)
            { this.isJefe = true; }
            else this.isJefe = false;
        }

        #region enemigos
        /// <summary>
        /// Maps direction code opc to a sheet row (0 to 2, 1 to 1, 2 to 0, 3 to 3; other codes keep
        /// the current row), then moves by distancia through Mover; always returns 0.
        /// </summary>
        public int Zombieia(int opc, Vector2 distancia)
        {
            switch (opc)
            {
                case 0:
                    animy = 2;
                    break;
                case 1:
                    animy = 1;
                    break;
                case 2:
                    animy = 0;
                    break;
                case 3:
                    animy = 3;
                    break;
                default:
                    break;
            }
            Mover(distancia);
            return 0;
        }

        #endregion

        #region overrides 
        /// <summary>
        /// Only players load health icons, weapon and grenade sounds, grenade and fire textures and
        /// the starting gun item; enemies load just their hurt sound. Both end with instaciaefectos
        /// created from damaged.
        /// </summary>
        protected override void LoadContent()
        {
            if (!string.IsNullOrEmpty(NombreImagen))
            {
                Textura = Content.Load<Texture2D>(NombreImagen);
            }
            if (tipo == 0)
            {

                for (int i = 1; i <= Salud; i++)
                {
                    // Files are named 1 up to Salud, so a player built with 12 loads 12 icons.
                    lstvidas.Add(Content.Load<Texture2D>("img\\vid\\" + i));
                }

                inventario.Add(new Item(Content.Load<Texture2D>("img\\itm\\gun"), new Vector2(0, 0), 0));
                //aqui los sonidos
                bala = Content.Load<Texture2D>("img\\bal\\" + balatex);
                smgW = Content.Load<SoundEffect>("snd\\wps\\smg");
                escopetaW = Content.Load<SoundEffect>("snd\\wps\\shotgun");
                gunW = Content.Load<SoundEffect>("snd\\wps\\gun");
                damaged = Content.Load<SoundEffect>("snd\\dano");
                muerto = Content.Load<SoundEffect>("snd\\morir");

                granada = Content.Load<Texture2D>("img\\itm\\grenade");
                granadaS = Content.Load<SoundEffect>("snd\\wps\\granadasnd");
                explosion = granadaS.CreateInstance();

                fire = Content.Load<Texture2D>("img\\itm\\fire");

                // actualW has to be created before gun(), which disposes it first.
                actualW = gunW.CreateInstance();
                gun();
            }
            else
                damaged = Content.Load<SoundEffect>("snd\\hurt2");
            instaciaefectos = damaged.CreateInstance();

            base.LoadContent();
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            if (tipo == 0)
            {
                //cosas necesarias del jugador


                #region sonidos
                if (Activo)
                {
                    explosion.Volume = volumen;
                    //Madre mia esta mierda sirve para que se actualizen las balas.
                    for (int i = 0; i < bullets.Count; i++)
                    {
                        bullets[i].Update(gameTime);
                        if (bullets[i].TotalActiveTime > bullets[i].ActiveTime)
                        {
                            // Expired bullets are removed and counted; i-- keeps the bullet that
                            // shifts into this index from being skipped.
                            bullets.RemoveAt(i);
                            balas_disparadas++;
                            i--;
                        }
                    }

                    for (int i = 0; i < lstgranadas.Count; i++)
                    {
                        // A nonzero return from Granada.Update means the grenade is finished and
                        // it is removed; while it returns 0 it is checked for detonation.
                        if (lstgranadas[i].Update(gameTime) == 0)
                        {

                            // The explotada flag makes the sound and the emitter placement happen
                            // once per grenade.
                            if (lstgranadas[i].TotalActiveTime > lstgranadas[i].ActiveTime && !lstgranadas[i].explotada)
                            {
                                // If the previous explosion sound is still playing it is stopped
                                // instead, and this blast starts no new sound.
                                if (explosion.State == SoundState.Stopped)
                                {
                                    explosion.Play();
                                }
                                else
                                    explosion.Stop();
                                lstgranadas[i].Explosion.PosicionEmisor = lstgranadas[i].Posicion;
                                lstgranadas[i].explotada = true;
                            }
                        }
                        else
                        {
                            lstgranadas.RemoveAt(i);
                            i--;
                        }
                    }
                    float tiempo = (float)gameTime.ElapsedGameTime.TotalSeconds;
                    tiempoParaActualFrame += tiempo;
                    if (Animado)
                    {
                        if (tiempoParaActualFrame >= TiempoFrame)
                        {
                            // Walking frames advance only while the last Mover step was nonzero,
                            // so a standing player holds its current frame.
                            if (Velocidad != Vector2.Zero)
                            {
                                frameActual = (frameActual + 1) % frames.Count;
                                tiempoParaActualFrame = 0;
                            }
                        }
                    }
                }
                #endregion
            }

            // Enemies animate without pause and rebuild their bounds inset by 5 pixels every
            // frame, replacing the full-size box that Mover sets.
            if (tipo == 1)
            {
                float tiempo = (float)gameTime.ElapsedGameTime.TotalSeconds;
                tiempoParaActualFrame += tiempo;
                if (tiempoParaActualFrame >= TiempoFrame)
                {
                    frameActual = (frameActual + 1) % frames.Count;
                    tiempoParaActualFrame = 0;
                }
                this.bound.Max = new Vector3(Posicion.X + Tamano.X - 5, Posicion.Y + Tamano.Y - 5, 0);
                this.bound.Min = new Vector3(Posicion.X + 5, Posicion.Y + 5, 0);
            }

            // The death animation climbs to frame 6 and stays there; pasado totals the seconds
            // spent in this state.
            if (tipo == 3) //morir
            {
                float tiempo = (float)gameTime.ElapsedGameTime.TotalSeconds;
                tiempoParaActualFrame += tiempo;
                pasado += tiempo;
                if (tiempoParaActualFrame >= tiempoframe)
                {
                    if (frameActual < 6)
                        frameActual++;
                    tiempoParaActualFrame = 0;
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (Activo)
            {
                // The counter runs every drawn frame whether or not a hit happened, so herirse
                // returns at the end of the current desangrar-length cycle.
                this.tiempoherido += gameTime.ElapsedGameTime.Milliseconds;
                if (tiempoherido >= desangrar)
                {
                    if (this.herido == Color.Red)
                        this.herido = Color.White;
                    tiempoherido = 0;
                    this.herirse = true;
                }
                // Source rectangle: column from the current frame, row from animy; e.g. Tamano
                // 32x32, a frame at x 96 and animy 2 read (96, 64, 32, 32).
                Rectangle destino = new Rectangle(
                    Fuente.X,
                    (int)this.animy * (int)Tamano.Y, Fuente.Width, Fuente.Height);

                // Drawn at 1.5 scale around Centro, so the sprite appears larger than its bounds.
                spriteBatch.Draw(Textura, Posicion, destino, this.herido, 0, Centro, 1.5f, SpriteEffects.None, 0);

                if (tipo == 0)
                {
                    // Name label sits up and to the left of the sprite by a third of the texture's
                    // size.
                    spriteBatch.DrawString(dep, nombre, Posicion + new Vector2(-(Textura.Width / 3), -(Textura.Height / 3)), Color.Green);
                    if (numero == 1)
                    {
                        // Player 1 HUD at bottom-left: the icon is drawn at half scale with its
                        // top at 720 minus half its height, so it rests on the bottom edge of a
                        // 720-high view; the selected weapon is drawn at double scale beside it.
                        spriteBatch.Draw(lstvidas[Salud - 1], new Vector2(0, 720 - (lstvidas[Salud - 1].Height / 2)), new Rectangle(0, 0, lstvidas[Salud - 1].Width, lstvidas[Salud - 1].Height), Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);

                        inventario[armaselc].iscala = 2;
                        inventario[armaselc].Posicion = new Vector2(40, 620);
                        inventario[armaselc].Draw(spriteBatch);
                    }
                    else
                    {
                        // Other players mirror the HUD at the right edge of a 1280-wide view,
                        // flipped horizontally and tinted GreenYellow.
                        spriteBatch.Draw(lstvidas[Salud - 1], new Vector2(1280 - (lstvidas[Salud - 1].Width / 2), 720 - (lstvidas[Salud - 1].Height / 2)), new Rectangle(0, 0, lstvidas[Salud - 1].Width, lstvidas[Salud - 1].Height), Color.GreenYellow, 0, Vector2.Zero, 0.5f, SpriteEffects.FlipHorizontally, 0);

                        inventario[armaselc].iscala = 2;
                        inventario[armaselc].Posicion = new Vector2(1150, 620);
                        inventario[armaselc].Draw(spriteBatch);
                    }
                    foreach (Bala b in bullets)
                        b.Draw(spriteBatch);
                    foreach (Granada gran in lstgranadas)
                        gran.Draw(spriteBatch);
                }
            }
            base.Draw(gameTime);
        }
        #endregion

        public virtual void Show()
        {
            // Mostramos el personaje
            Enabled = true;
            Visible = true;
        }

        public virtual void Hide()
        {
            // Ocultamos el personaje
            Enabled = false;
            Visible = false;
        }

        /// <summary>
        /// Records the previous position, keeps the step as velocidad (which gates the player's
        /// walking animation) and rebuilds the bounds at full size with no inset.
        /// </summary>
        public void Mover(Vector2 velocidad)
        {
            anterior = Posicion;
            this.velocidad = velocidad;
            Posicion += velocidad;
            bound.Max = new Vector3(Posicion.X + Tamano.X, Posicion.Y + Tamano.Y, 0);
            bound.Min = new Vector3(Posicion.X, Posicion.Y, 0);
        }

        public void adicionarFrame(Rectangle rectanguloFrame)
        {
            frames.Add(rectanguloFrame);
        }

        public void Shot(GameTime gameTime, GamePadState _gamepad)
        {
            // Elapsed milliseconds pile up until they pass timeBetweenShots; the counter then
            // resets, so with 16 ms frames and the gun's 100 ms a shot leaves every 112 ms.
            shotTimer += gameTime.ElapsedGameTime.Milliseconds;
            //Revisa si es tiempo de disparar
            if (shotTimer > timeBetweenShots)
            {
                shotTimer = 0;
                // The stick angle is negated and its Y flipped because screen Y grows downward;
                // stick (0, 1) gives angle -π/2 and velocity (0, -1), straight up the screen.
                float calc = (float)Math.Atan2(_gamepad.ThumbSticks.Right.Y, _gamepad.ThumbSticks.Right.X);

                if (calc != 0 || calc != MathHelper.Pi)
                {
                    calc *= -1;
                }

                Vector2 velocidad = new Vector2(_gamepad.ThumbSticks.Right.X, _gamepad.ThumbSticks.Right.Y * -1);
                velocidad.Normalize();

                Bala newbullet = new Bala(bala, Posicion, velocidad, bullspeed, activebullet, calc);
                bullets.Add(newbullet);
                // A firing sound still playing is stopped instead of restarted, so that shot makes
                // no new sound.
                if (actualW.State == SoundState.Stopped)
                {
                    actualW.Volume = volumen;
                    actualW.Play();
                }
                else
                    actualW.Stop();
            }
        }

        /// <summary>
        /// Does nothing until a grenade pickup sets granadasActivas; each throw spawns a grenade at
        /// speed 8 with a 1000 lifetime along the right stick.
        /// </summary>
        public void LanzarGranada(GameTime gameTime, GamePadState _gamepad)
        {
            if (this.granadasActivas)
            {
                tirargranada += gameTime.ElapsedGameTime.Milliseconds;
                if (tirargranada >= espaciogranada)
                {
                    tirargranada = 0;
                    espaciogranada = 800;
                    float calc = (float)Math.Atan2(_gamepad.ThumbSticks.Right.Y, _gamepad.ThumbSticks.Right.X);

                    if (calc != 0 || calc != MathHelper.Pi)
                    {
                        calc *= -1;
                    }

                    Vector2 velocidad = new Vector2(_gamepad.ThumbSticks.Right.X, _gamepad.ThumbSticks.Right.Y * -1);
                    velocidad.Normalize();

                    Granada newbullet = new Granada(granada, Posicion, velocidad, 8f, 1000, calc, fire);
                    lstgranadas.Add(newbullet);

                }
            }
        }
        /// <summary>
        /// Swaps to the death sheet and builds 7 frames of 26x30; Draw reads only each frame's X
        /// with row animy 0, so the top row is used. Plays the death sound for players, then sets
        /// tipo 3 so Update runs the death branch and Draw skips the HUD.
        /// </summary>
        public void Morir()
        {
            animy = 0;
            Textura = Content.Load<Texture2D>("img\\chr\\muertefx");
            Tamano = new Vector2(26, 30);
            frames.Clear();
            for (int i = 0; i <= 6; i++)
            {
                adicionarFrame(new Rectangle((int)Tamano.X * i, (int)Tamano.Y * i, (int)Tamano.X, (int)Tamano.Y));
            }
            frameActual = 1;
            if (tipo == 0)
            {
                // The death sound replaces the hurt sound, so repDano now plays it.
                instaciaefectos = muerto.CreateInstance();
                repDano();
            }
            tipo = 3;
        }

        #region Armas
        /// <summary>
        /// Slow, strong weapon: one shot per 700 ms at speed 4, lifetime 800, 80 damage; returns
        /// the new damage.
        /// </summary>
        public int escopeta()
        {
            actualW.Dispose();
            actualW = escopetaW.CreateInstance();
            arma = "escopeta";
            timeBetweenShots = 700;
            bullspeed = 4;
            activebullet = 800;

            dano = 80;

            return dano;
        }

        /// <summary>
        /// Fast, weak weapon: one shot per 50 ms at speed 8, lifetime 800, 20 damage.
        /// </summary>
        public int smg()
        {
            actualW.Dispose();
            actualW = smgW.CreateInstance();
            arma = "smg";
            timeBetweenShots = 50;
            bullspeed = 8;
            activebullet = 800;
            dano = 20;

            return dano;
        }

        /// <summary>
        /// Default weapon, also applied at load: one shot per 100 ms at speed 8, lifetime 1000, 32
        /// damage.
        /// </summary>
        public int gun()
        {
            actualW.Dispose();
            actualW = gunW.CreateInstance();
            arma = "Gun";
            timeBetweenShots = 100;
            bullspeed = 8;
            activebullet = 1000;
            dano = 32;
            return dano;
        }

        //metodo de cura
        public void cura()
        {
            // Only players heal, one point per call, capped at 12; Draw needs a health icon for
            // each value reached.
            if (tipo == 0)
                if (Salud < 12)
                    Salud += 1;
        }

        //cambiar arma
        public int cambiar_arma(int x)
        {
            // With one item or none nothing changes. x == 1 steps forward and any other value
            // steps back, wrapping: with 3 items, forward from 2 gives 0 and back from 0 gives 2.
            // Returns the selected weapon's damage, or the current damage for item types 3 and up.
            if (inventario.Count > 1)
            {
                //cambia el arma seleccionada 
                if (x == 1)//subir
                {
                    armaselc++;
                    if (armaselc == inventario.Count)
                        armaselc = 0;
                }
                else //bajar
                {
                    armaselc--;
                    if (armaselc < 0)
                        armaselc = inventario.Count - 1;
                }

                //cambia el arma a la seleccionada
                switch (inventario[armaselc].Tipo)
                {
                    case 0:
                        return gun();

                    case 1:
                        return escopeta();

                    case 2:
                        return smg();

                    default:
                        break;
                }
            }
            return dano;
        }
        #endregion

        public void repDano()
        {
            // Plays 0.1 below volumen, 0.2 with the default of 0.3.
            instaciaefectos.Volume = volumen-0.1f;
            instaciaefectos.Play();
        }

        /// <summary>
        /// Rebuilds the bounds inset 5 pixels from Posicion, the same box the player constructor
        /// and the enemy branch of Update use.
        /// </summary>
        public void Reacomodar()
        {
            this.bound.Max = new Vector3(Posicion.X + Tamano.X - 5, Posicion.Y + Tamano.Y - 5, 0);
            this.bound.Min = new Vector3(Posicion.X + 5, Posicion.Y + 5, 0);
        }
    }
}
