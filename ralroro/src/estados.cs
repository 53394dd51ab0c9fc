/*
 * Declares estados with inicio, normal and muerto, which take the values 0, 1 and 2.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace ralroro
{
    public enum estados
    {
        inicio,
        normal,
        muerto
    }
}
