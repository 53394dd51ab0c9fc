/*
 * One map cell: Tipo picks its rectangle in a TileSheet, with 0 meaning empty and never drawn, and
 * Colision is the flag that TileMap tints red in debug mode.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace ralroro
{
    public class Tile
    {
        private int tipo;
        private bool colision;
        public int Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }
        public bool Colision
        {
            get { return colision; }
            set { colision = value; }
        }
        public Tile()
        {

        }
        public Tile(int tipo)
        {
            Tipo = tipo;
            Colision = false;


        }

    }
}
