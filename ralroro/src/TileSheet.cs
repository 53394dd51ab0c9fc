/*
 * Loads one texture of tiles through a ContentManager and maps each tile type number to the source
 * rectangle cut from it. The texture is loaded as soon as the sheet is constructed. Rectangles are
 * then added by key with adicionarRectangulo, and TileMap.Draw asks for one per cell through
 * obtenerRectangulo.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using System.Xml.Serialization;

namespace ralroro
{
    public class TileSheet
    {

        private Texture2D textura;
        private int id;
        private string textureName;

        /// <summary>
        /// Not serialized. A TileSheet rebuilt through the parameterless constructor therefore has
        /// a null dictionary and a null texture.
        /// </summary>
        [XmlIgnore]
        public Dictionary<int, Rectangle> listaRectangulos;

        private ContentManager Content;


        public int ID {
            get { return id; }
            set { id = value; }
        }
        public string TexturaNombre
        {
            get { return textureName; }
            set { textureName = value; }
        }
        /// <summary>
        /// Este metodo sirve para el TileSheetLoader al momento de serializar las fichas para un mapa
        /// </summary>
        public TileSheet() {
        
        }
        /// <summary>
        /// Este método carga toda la hoja con las texturas de los tiles y los coloca en un diccionario par poder tenerlo dinámicamente y devolvelo por un método<br></br>
        /// Este obj sirve para mantener las fichas que se puedenn colocar dentro del mapa<br></br>
        /// <br></br>
        /// Una vez los tienes aqui, los adicionas con el metodo adicionarRectangulo, este para meterlos en el diccionario<br></br>
        /// Luego colocas estos en s mapa de tipo TileMap, y dentro de este tileMap colocas las capas(tileMapLayer), este último rquire una hoja de la que está presente dentro de el tileMapLayer
        /// </summary>
        /// <param name="nombreTextura">El nombre con la todos los tiles</param>
        /// <param name="id">Un indice personal para el desarrollador</param>
        public TileSheet(ContentManager content, String nombreTextura, int id) {
            listaRectangulos = new Dictionary<int, Rectangle>();
            ID = id;
            Content = content;
            // TexturaNombre keeps the name exactly as passed, extension included; only the local
            // copy is trimmed before loading.
            TexturaNombre = nombreTextura;

            //Esto es pa evitar que al nombre le pongan la extension
            if (nombreTextura.IndexOf(".") > 0) {
                    // A dot after the first character drops everything from the last dot on, so
                    // "piso.png" loads "piso" and "piso.jpeg" loads "piso".
                    nombreTextura = nombreTextura.Substring(0, nombreTextura.LastIndexOf("."));//Esto es para eliminar la extension, cortando desde el ultimo punto
            }
            CargarTextura(nombreTextura);//Cargo toda la textura, para cortar el rectangulo en adicionar rectangulo
        }
        private void CargarTextura(String nombreTextura) {
            // ContentManager.Load takes the asset name without its extension and throws
            // ContentLoadException if the asset is missing.
            textura = Content.Load<Texture2D>(nombreTextura);
        }
        
        public void adicionarRectangulo(int clave, Rectangle rect) {
            // Dictionary.Add throws ArgumentException if the key is already present, so each tile
            // type can be registered only once.
            listaRectangulos.Add(clave, rect);
        }
        public Texture2D Textura {
            get { return textura; }
        }

        /// <summary>
        /// Este método le envía a tile un rectangulo para saber que parte va a renderizar del png con las texturas de los tiles
        /// </summary>
        /// <param name="tile">El tile que se puede encontrar en el mapa</param>
        /// <param name="rect">De tipo out, recibe el rectangulo sin inicializar, o con un valor nulo, para luego llenarlo y colocar en el que se tiene ubicado el respectivo tile</param>
        public void obtenerRectangulo(ref Tile tile, out Rectangle rect) 
        {
            rect = new Rectangle();
            // A Tipo with no rectangle registered, such as 0 or one past the last key, leaves rect
            // empty.
            if (listaRectangulos.ContainsKey(tile.Tipo))
            {//Esto es pa saber si esta dentro del diccionario y que no se salga del indice
                rect = listaRectangulos[tile.Tipo];
            }

        }

    }
}
