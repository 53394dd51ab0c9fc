/*
 * Builds a tiled map from an XML content asset and draws it as a game component. The constructor
 * gets the sprite batch, graphics manager and content manager from the game's services, then calls
 * cargarMapa. cargarMapa reads the map size, tile size and screen size, sets up the static
 * Camara2D, loads the tile sheets and their source rectangles, and fills one map layer per layer
 * element. After that, each Update copies any camera move into the map, and Draw, Show, Hide and
 * Pause pass on to the child components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Barrage.Content;
using System.Xml.Linq;
namespace ralroro
{
    public class Engine : DrawableGameComponent
    {
        #region Miembros privados
        private int totalTilesX;
        private int totalTilesY;

        SpriteBatch spriteBatch;
        GraphicsDeviceManager graficos;
        ContentManager Content;
        private Game juego;

        private float aumento = 1f;
        private int tamTiles;
        #endregion
        public int TamTiles
        {
            get
            {
                return tamTiles;
            }
            set
            {
                tamTiles = value;
            }
        }
        #region Miembros publicos
        public TileMap Mapa;
        private List<String> nombres = new List<string>();
        public KeyboardState lastKeyboardState = new KeyboardState();
        public KeyboardState currentKeyboardState = new KeyboardState();

        public int puntuacion = 0;

        Random rand;
        /// <summary>
        /// Children that Draw, Show, Hide and Pause iterate over; cargarMapa adds Mapa here.
        /// </summary>
        private List<GameComponent> componentesHijos = new List<GameComponent>();
        #endregion
        /// <summary>
        /// Sheets are numbered by their position in this list, starting at 0, and a layer's sheet
        /// ID indexes into it.
        /// </summary>
        public List<TileSheet> tileSheets = new List<TileSheet>();

        /// <summary>
        /// The services must be registered before construction, because cargarMapa loads through
        /// Content straight away.
        /// </summary>
        public Engine(Game game, string xml): base(game)
        {
            //reconocer los servicios
            spriteBatch = (SpriteBatch)base.Game.Services.GetService(typeof(SpriteBatch));
            graficos = (GraphicsDeviceManager)base.Game.Services.GetService(typeof(GraphicsDeviceManager));
            Content = (ContentManager)base.Game.Services.GetService(typeof(ContentManager));

            rand = new Random();
            juego = game;
            //cargar el mapa en un XML
            cargarMapa(juego,xml);
        }

        /// <summary>
        /// Passes the current count as the new sheet's number, so a sheet added to an empty list
        /// gets 0 and the next one gets 1.
        /// </summary>
        public void agregarTileSheet(string texturaTileSheet)
        {
            TileSheet ts = new TileSheet(Content, texturaTileSheet,tileSheets.Count);
            tileSheets.Add(ts);
        }

        /// <summary>
        /// Each value is read with FirstOrDefault and then .Value, so the XML must contain every
        /// element this method reads.
        /// </summary>
        public void cargarMapa(Game game, string xml)
        {
            #region Get XML
            Barrage.Content.XmlSource XMLdocument = Content.Load<Barrage.Content.XmlSource>(xml);
            XDocument document = XDocument.Parse(XMLdocument.XmlCode);
            int anchoMapa = 0;
            int altoMapa = 0;
            int tam = 0;
            XElement elemento = document.Descendants("ANCHO").FirstOrDefault();
            anchoMapa = Convert.ToInt32(elemento.Value);

            elemento = document.Descendants("ALTO").FirstOrDefault();
            altoMapa = Convert.ToInt32(elemento.Value);

            elemento = document.Descendants("TAMANOTILE").FirstOrDefault();
            tam = Convert.ToInt32(elemento.Value);
            TamTiles = tam;
            // The tile size is used as both tile width and tile height.
            Mapa = new TileMap(game, tam, tam, anchoMapa, altoMapa);

            #region tam
            int tamanoX = 0, tamanoY = 0;
            elemento = document.Descendants("TAMANOPANTALLAX").FirstOrDefault();
            // Scales the screen size by 1.5 and takes one away: 640 becomes (int)960 - 1 = 959.
            tamanoX = (int)(Convert.ToInt32(elemento.Value) * 1.5f) - 1;
            elemento = document.Descendants("TAMANOPANTALLAY").FirstOrDefault();
            tamanoY = (int)(Convert.ToInt32(elemento.Value) * 1.5f) - 1;
            Mapa.tamanoPantalla = new Vector2(tamanoX, tamanoY);
            #endregion

            totalTilesX = anchoMapa;
            totalTilesY = altoMapa;

            // Camara2D is static, so loading a map resets the camera limits for all users of the
            // class.
            Camara2D.TamanoPantalla = Mapa.tamanoPantalla;
            Camara2D.altoTile = tam;
            Camara2D.anchoTile = tam;
            Camara2D.numXTiles = anchoMapa;
            Camara2D.numYTiles = altoMapa;

            #endregion
            #region TileSheets

            string textura = "";
            Rectangle sprite = new Rectangle();
            // Each sheet is added before its rectangles are read, so
            // tileSheets[tileSheets.Count-1] in the inner loop refers to this sheet.
            foreach (XElement tilesheet in document.Descendants("TILESHEET"))
            {
                #region textura
                elemento = tilesheet.Descendants("TEXTURANAME").FirstOrDefault();
                textura = elemento.Value;
                tileSheets.Add(new TileSheet(Content, textura, tileSheets.Count));
                #endregion
                #region rectangulos

                // Rectangle keys start at 1 and restart for each sheet.
                int iRectangulo=1;
                XElement subDocumento;
                foreach (XElement xml3 in tilesheet.Descendants("RECTANGLE"))
                {
                    subDocumento = xml3.Descendants("X").FirstOrDefault();
                   // X is scaled by 1.5, and the 0.1 offset is added before truncating: 32 gives
                   // (int)48.1 = 48, and 0 stays 0.
                   if(Convert.ToInt32(subDocumento.Value)!=0)
                    sprite.X = (int)(Convert.ToInt32(subDocumento.Value) * 1.5f + 0.1f);
                   else
                       sprite.X = 0;

                    subDocumento = xml3.Descendants("Y").FirstOrDefault();

                  if (Convert.ToInt32(subDocumento.Value) != 0)
                    sprite.Y = (int)(Convert.ToInt32(subDocumento.Value) * 1.5f + 0.1f); else
                       sprite.Y = 0;

                    subDocumento = xml3.Descendants("WIDTH").FirstOrDefault();
                    sprite.Width = 48;
                    subDocumento = xml3.Descendants("HEIGHT").FirstOrDefault();
                    sprite.Height = 48;
                    // The same Rectangle struct is reused; it is passed by value, so each call
                    // gets its own copy.
                    tileSheets[tileSheets.Count-1].adicionarRectangulo(iRectangulo, sprite);
                    iRectangulo++;
                }

                #endregion
            }


            #endregion

            #region Capas

            int contadorCapas = 0;
            int iX = 0, iY = 0;
            int indexTileSheet = 0;
            // contadorCapas counts layers in document order and is used as the index of the layer
            // added in this iteration.
            foreach (XElement capa in document.Descendants("TileMapLayer"))
            {
                XElement subDocumento;
                #region Cargar Capa

                // When a layer lists several sheets, the last ID wins. When it lists none,
                // indexTileSheet keeps the previous layer's value, or 0 for the first layer.
                foreach (XElement sheet in capa.Descendants("sheet"))
                {
                    subDocumento = sheet.Descendants("ID").FirstOrDefault();
                    indexTileSheet = Convert.ToInt32(subDocumento.Value);
                    nombres.Add(subDocumento.Value);
                }
                Mapa.agregarCapa(new TileMapLayer(anchoMapa, altoMapa, tileSheets[indexTileSheet], true));
                #endregion
                #region Cargar tiles
                // iX is reset once per layer, not per MAPA element, so columns from several MAPA
                // blocks in one layer are numbered in a single sequence.
                iX = 0;iY = 0;
                foreach (XElement mapa in capa.Descendants("MAPA"))
                {
                    #region AddTiles

                    // Each TILES element is one column (iX), and each Tile inside it moves down
                    // one row (iY). For example, the second Tile of the third TILES element goes
                    // to (2, 1).
                    foreach (XElement tiles in mapa.Descendants("TILES"))
                    {
                        iY = 0;
                        foreach (XElement tile in tiles.Descendants("Tile"))
                        {
                            Tile temporal = new Tile();
                            subDocumento = tile.Descendants("Colision").FirstOrDefault();
                            temporal.Colision = Convert.ToBoolean(subDocumento.Value);
                            subDocumento = tile.Descendants("Tipo").FirstOrDefault();
                            temporal.Tipo = Convert.ToInt32(subDocumento.Value);
                            Mapa.tileMapLayers[contadorCapas].adicionarTile(iX, iY, temporal);
                            iY++;
                        }
                        iX++;

                    }
                    #endregion

                }
                #endregion
                contadorCapas++;
            }
            // Only the map is registered as a child, and it is drawn through Engine.Draw rather
            // than added to the game's component list here.
            componentesHijos.Add(Mapa);

            #endregion
            // Calls LoadContent directly, so the camera is reset as soon as the map is built.
            LoadContent();
        }


        private string UTF8ByteArrayToString(Byte[] characters)
        {

            UTF8Encoding encoding = new UTF8Encoding();
            String constructedString = encoding.GetString(characters, 0, characters.Count());
            return (constructedString);

        }


        protected override void LoadContent()
        {
            base.LoadContent();
            reiniciarTodo();

        }



        /// <summary>
        /// Sets the camera's screen size again from the map, moves the camera to the origin, and
        /// pushes that position to the map.
        /// </summary>
        private void reiniciarTodo()
        {
            Camara2D.TamanoPantalla = new Vector2(Mapa.tamanoPantalla.X, Mapa.tamanoPantalla.Y);
            Camara2D.Posicion = Vector2.Zero;
            camaraCambiada();
        }

        /// <summary>
        /// Copies the camera position into the map and then calls Camara2D.reiniciarCambios. Update
        /// calls this only when aCambiado is set.
        /// </summary>
        public void camaraCambiada()
        {
            Mapa.PosicionCamara = Camara2D.Posicion;
            Camara2D.reiniciarCambios();
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            if (Camara2D.aCambiado)
            {
                camaraCambiada();
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws each child that is a visible DrawableGameComponent, in list order, before the base
        /// draw.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            foreach (GameComponent item in componentesHijos)
            {
                if (item is DrawableGameComponent && ((DrawableGameComponent)item).Visible)
                {
                    ((DrawableGameComponent)item).Draw(gameTime);
                }
            }
            base.Draw(gameTime);
        }
        #region respCiclo
        /// <summary>
        /// Show and Hide set the same value on this component and on every child, and set Visible
        /// only on drawable children.
        /// </summary>
        public virtual void Show()
        {
            Enabled = true;
            Visible = true;
            foreach (GameComponent item in componentesHijos)
            {
                item.Enabled = true;
                if (item is DrawableGameComponent)
                {
                    ((DrawableGameComponent)item).Visible = true;
                }
            }
        }

        public virtual void Hide()
        {
            Enabled = false;
            Visible = false;
            foreach (GameComponent item in componentesHijos)
            {
                item.Enabled = false;
                if (item is DrawableGameComponent)
                {
                    ((DrawableGameComponent)item).Visible = false;
                }
            }
        }

        /// <summary>
        /// Toggles Enabled on this component and on each child separately, so calling it twice
        /// restores the earlier states, including children that already differed from the parent.
        /// </summary>
        public virtual void Pause()
        {
            Enabled = !Enabled;
            foreach (GameComponent item in componentesHijos)
            {
                item.Enabled = !item.Enabled;
            }
        }
        #endregion
    }

}
