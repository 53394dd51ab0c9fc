/*
 * A grid of Tile references for one map layer, indexed as mapa[x][y] with x as the column, plus
 * the TileSheet its tiles are cut from and an Activo flag that TileMap.Draw checks. The sized
 * constructor fills every cell with a new Tile(0), so no cell is null and an untouched layer draws
 * nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using System.Xml.Serialization;

namespace ralroro
{
    /// <summary>
    /// Representa una capa con su matriz de casillas, cada una con un tipo de tile<br></br>
    /// Estas capas deben de estar dentro de un TileMap, y un mapa puede tener varias capas (esto es como una vista de que se va a renderizar)
    /// </summary>
    public class TileMapLayer
    {

        /// <summary>
        /// The attributes name the XML elements for XmlSerializer. The parameterless constructor
        /// leaves mapa and sheet null until deserialization or assignment fills them.
        /// </summary>
        [XmlArray(ElementName = "MAPA")]
        [XmlArrayItem(ElementName = "TILES")]
        public Tile[][] mapa;//Y donde esta el array de array donde está la logica de lo que se va a renderizar
        public TileSheet sheet;
        private bool activo;
        public bool Activo
        {
            get { return activo; }
            set { activo = value; }
        }
        public TileMapLayer()
        {

        }
        public TileMapLayer(int ancho, int alto, TileSheet tileSheet, bool activo)
        {
            mapa = new Tile[ancho][];
            for (int i = 0; i < ancho; i++)
            {
                mapa[i] = new Tile[alto];
                for (int j = 0; j < alto; j++)
                {
                    mapa[i][j] = new Tile(0);
                }
            }
            sheet = tileSheet;
            Activo = activo;

        }
        /// <summary>
        /// Adiciona un tile al mapa en la posicion x,y (fila, columna) 
        /// </summary>
        /// <param name="indiceX">La columna en la que se quiere poner el tile</param>
        /// <param name="indiceY">La fila en la que se quiere poner el tile</param>
        /// <param name="tile">El tile a poner</param>
        public void adicionarTile(int indiceX, int indiceY, Tile tile) {
            // Stores the given reference without copying it. If one Tile is placed in several
            // cells, later changes to its Tipo or Colision show in all of them. Indices outside
            // the constructor's ancho and alto throw IndexOutOfRangeException.
            mapa[indiceX][indiceY] = tile;//Esto seria pa colocarlo
        }
        /// <summary>
        /// Devuelve un tile segun su posicion en la matriz
        /// </summary>
        /// <param name="x">La posicion en la columna</param>
        /// <param name="y">La posicion en la fila</param>
        /// <returns></returns>
        public Tile obtenerTile(int x, int y)
        {
            return mapa[x][y];
        }

    }
}
