/*
 * Base class for player vehicles as a drawable game component. It holds position, an axis-aligned
 * box, frame-based animation, health, lives and per-player statistics. The constructor takes
 * ContentManager and SpriteBatch from the game services. LoadContent loads the sprite, one health
 * texture per starting health point and an inventory item. Update advances the animation, and Draw
 * renders the vehicle, its name and a health and inventory HUD. Draw also owns the timer that
 * restores vulnerability after a hit. Subclasses supply collision handling through the two
 * abstract methods.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ralroro
{
    public abstract class Vehiculo : DrawableGameComponent
    {

        public int numero;
        public Vector2 Posicion;
        protected Vector2 velocidad;
        public Vector2 anterior;
        /// <summary>
        /// Tint used when drawing; Draw returns it from red to white once the hurt timer elapses.
        /// </summary>
        public Color herido; 
        /// <summary>
        /// Milliseconds between resets of the hurt timer in Draw.
        /// </summary>
        public int desangrar;

        public string nombre;

        public int puntos = 0;
        public int zombiesmuertos = 0;
        public int botiquines_usados = 0;
        public int dano_recibido = 0;
        
        public List<Item> inventario = new List<Item>();
        /// <summary>
        /// Holds one texture per health point, so its count is the maximum health. Draw indexes it
        /// with Salud - 1, which needs Salud to be between 1 and this count.
        /// </summary>
        public List<Texture2D> lstvidas = new List<Texture2D>();
        private Texture2D textura;
        
        /// <summary>
        /// True while the vehicle can take damage; subclasses clear it on a hit and Draw sets it
        /// back.
        /// </summary>
        public bool herirse = true;
        public int tiempoherido = 0;

        private Vector2 tamano;
        private BoundingBox bound;
        private string nombreImagen;
        private int salud;
        private int vidas;

        public int frameActual;
        public List<Rectangle> frames = new List<Rectangle>();
        public float tiempoframe = 0.1f;
        public float tiempoParaActualFrame = 0.0f;
        public bool Activo = false;
        public bool Animado = false;
        public int Tipo = 0;

        // Manejo de imagenes
        public ContentManager Content;

        SpriteBatch spriteBatch;
        public Texture2D Textura
        {
            get { return textura; }
            set { textura = value; }
        }
        public Vector2 Velocidad
        {
            get { return velocidad; }
            set { velocidad = value; }
        }
        public Vector2 Tamano
        {
            get { return tamano; }
            set { tamano = value; }
        }
        public BoundingBox Bound
        {
            get { return bound; }
            set { bound = value; }
        }
        public string NombreImagen
        {
            get { return nombreImagen; }
            set { nombreImagen = value; }
        }

        public int Salud
        {
            get { return salud; }
            set {salud=value; }
        }

        public int Vidas
        {
            get { return vidas; }
            set { vidas = value; }
        }

        public Vector2 Centro
        {
            get { return new Vector2(AnchoFrame/2, AltoFrame/2); }
        }
        public int AnchoFrame
        {
            // Width and height come from the first frame, so at least one frame must be added
            // before Centro, AnchoFrame or AltoFrame is used.
            get { return frames[0].Width; }
        }
        public int AltoFrame
        {
            get { return frames[0].Height; }
        }
        public int Frame
        {
            get { return frameActual; }
            // Clamped to a valid index, so 7 with 4 frames becomes 3.
            set { frameActual = (int)MathHelper.Clamp(value, 0, frames.Count - 1); }
        }

        public float TiempoFrame
        {
            get { return tiempoframe; }
            // Negative values become 0.
            set { tiempoframe = MathHelper.Max(0, value); }
        }
        public Rectangle Fuente
        {
            get { return frames[frameActual]; }
        }



        public Vehiculo(Game game, Vector2 tamano, Vector2 posicion, int vidas, int _numero)
            : base(game)
        {
            
            numero = _numero;
            // The vidas argument becomes the starting health, while lives always start at 2. The
            // name comes from the number, so 1 gives "Player 1".
            Salud = vidas;
            Vidas = 2;
                        
            // Both services must be registered before construction, since they are read only here.
            Content = (ContentManager)Game.Services.GetService(typeof(ContentManager));
            spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));
            
            Tamano = tamano;
            Posicion = posicion;
            anterior = Posicion;
            
            Vector3 P = new Vector3(Posicion.X, Posicion.Y, 0);
            Vector3 L = new Vector3(Posicion.X + Tamano.X , Posicion.Y + Tamano.Y, 0);
            bound = new BoundingBox(P, L);
            herido = Color.White;            
            nombre = "Player " + numero; 
            desangrar = 1000;
        }
        protected override void LoadContent()
        {
            // Without an image name nothing is loaded, leaving lstvidas and inventario empty, and
            // Draw indexes both.
            if (!string.IsNullOrEmpty(NombreImagen))
            {
                Textura = Content.Load<Texture2D>(NombreImagen);
                // Loads one texture per health point, from img\vid\1 up to the starting Salud.
                for(int i=1;i<=Salud;i++)
                    lstvidas.Add(Content.Load<Texture2D>("img\\vid\\"+i));

                inventario.Add(new Item(Content.Load<Texture2D>("img\\itm\\car"), new Vector2(0, 0), 0));
            }
            base.LoadContent();
        }
        public override void Initialize()
        {
            base.Initialize();
        }
        public override void Update(GameTime gameTime)
        {
            if (Activo == true)
            {
                float auxFrame = (float)gameTime.ElapsedGameTime.TotalSeconds;

                tiempoParaActualFrame += auxFrame;
                if (Animado)
                {
                    
                    // Frames advance only while Velocidad is non-zero. When the vehicle stops, the
                    // elapsed time keeps growing, so the next movement advances a frame at once.
                    // At 60 updates per second and TiempoFrame 0.1, a frame lasts about six
                    // updates.
                    if (tiempoParaActualFrame >= TiempoFrame)
                    {
                        if (Velocidad != Vector2.Zero)
                        {
                            frameActual = (frameActual + 1) % frames.Count;
                            tiempoParaActualFrame = 0.0f;
                        }
                    }
                }
            }
            base.Update(gameTime);
        }
        public override void Draw(GameTime gameTime)
        {
            if (Activo == true)
            {
                // The timer runs on every drawn frame whether or not there was a hit, and it
                // resets tint and vulnerability every desangrar milliseconds. Protection after a
                // hit can therefore last less than a full period.
                tiempoherido += gameTime.ElapsedGameTime.Milliseconds;
                if (tiempoherido >= desangrar)
                {
                    if (herido == Color.Red)
                        herido = Color.White;
                    tiempoherido = 0;
                    herirse = true;
                }

                spriteBatch.Draw(Textura, Posicion, Fuente, herido, 0, Centro, 1, SpriteEffects.None, 0);
                // dep must be assigned before the first Draw.
                spriteBatch.DrawString(dep, nombre, this.Posicion + new Vector2(-Textura.Width / 3, -Textura.Height / 3), Color.White);
                // Player 1's HUD sits bottom-left and any other player's sits bottom-right,
                // mirrored. The health texture is drawn at half scale at y = 720 - height/2, so a
                // 200-pixel texture spans 620..720. These positions assume a 1280×720 screen.
                if (numero == 1)
                {
                    spriteBatch.Draw(lstvidas[Salud-1], new Vector2(0,720-lstvidas[Salud-1].Height/2), new Rectangle(0,0,lstvidas[Salud-1].Width,lstvidas[Salud-1].Height),Color.White,0,Vector2.Zero,0.5f,SpriteEffects.None,0);
                    inventario[0].iscala = 2;
                    inventario[0].Posicion=new Vector2(40,620);
                    inventario[0].Draw(spriteBatch);
                }
                else
                {
                    spriteBatch.Draw(lstvidas[Salud - 1], new Vector2(1280-lstvidas[Salud-1].Width/2, 720 - lstvidas[Salud-1].Height / 2), new Rectangle(0, 0, lstvidas[Salud-1].Width, lstvidas[Salud-1].Height), Color.White,0,Vector2.Zero,0.5f,SpriteEffects.FlipHorizontally,0);
                    inventario[0].iscala = 2;
                    inventario[0].Posicion = new Vector2(1150, 620);
                    inventario[0].Draw(spriteBatch);
                }
            }
            base.Draw(gameTime);
        }
        public virtual void Show()
        {
            this.Enabled = true;
            this.Visible = true;
        }
        public virtual void Hide()
        {
            this.Enabled = false;
            this.Visible = false;
        }
        public void Mover(Vector2 velocidad)
        {
            // Keeps the previous position so a caller can move back after a blocked step.
            anterior = Posicion;            
            this.velocidad = velocidad;
            Posicion += velocidad;

            // The max corner is pulled in by 5 pixels, while the min corner stays at Posicion.
            bound.Max = new Vector3(Posicion.X + Tamano.X-5, Posicion.Y + Tamano.Y-5, 0);
            bound.Min = new Vector3(Posicion.X, Posicion.Y, 0);
        }
        public void adicionarFrame(Rectangle rectanguloFrame)
        {
            frames.Add(rectanguloFrame);
        }
        public void reparar()
        {
            // Caps health at the number of health textures.
            if (Salud < lstvidas.Count)
                Salud += 1;
        }
        public void Reacomodar()
        {
            // Unlike Mover, this also insets the min corner by 5 pixels on each axis.
            bound.Max = new Vector3(Posicion.X + Tamano.X - 5, Posicion.Y + Tamano.Y - 5, 0);
            bound.Min = new Vector3(Posicion.X+5, Posicion.Y+5, 0);
        }

        public SpriteFont dep;
        /// <summary>
        /// Reports whether the boxes overlap; subclasses apply the damage.
        /// </summary>
        public abstract bool Colision(Personajes otro);
        /// <summary>
        /// Returns an int result for an item overlap; Carro gives 100 for types 3 and 4 and -1
        /// otherwise.
        /// </summary>
        public abstract int Colision2(Item otro);
    }
}
