/*
 * Player character built on Personajes: it marks itself active and animated, cuts a one-row strip
 * of cantFrames frames from the sheet and loads its content inside the constructor. Touching
 * another character costs one health point while herirse is set. At the last point health resets
 * to 12 and a life is lost, and Morir runs when lives reach 0. Colision3 applies weapon, medkit
 * and grenade pickups, while the bullet, grenade and particle checks report no hit.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ralroro
{
    public class Jugador : Personajes
    {

        #region Constructores
        public Jugador(Game game, Vector2 tamano,
                    Vector2 posicion, string nombreImagen, int cantFrames, int vidas, String balatex, int numero)
            : base(game, tamano, posicion, vidas, balatex, numero) // constructor 
        {
            //Inicio activo
            Activo = true;
            Animado = true;
            #region Metodos del constructor
            //cargo el nombre de la imagen
            NombreImagen = nombreImagen;
            //añado los pixeles que componen las poses 
            for (int i = 0; i < cantFrames; i++)
            {
                adicionarFrame(new Rectangle((int)tamano.X * i, 0,
                    (int)tamano.X, (int)tamano.Y));
            }

            // LoadContent runs here, so Salud (from vidas) is already set and decides how many
            // health icons load.
            LoadContent();
        }
        #endregion
        #endregion

        #region Override de colision
        public override bool Colision(Personajes otro)
        {
            if (Bound.Intersects(otro.Bound))
            {
                if (herirse)
                {
                    // At Salud 1 a hit restores 12 and costs a life; with Vidas starting at 3, the
                    // third such hit kills.
                    if (Salud > 1)
                        Salud -= 1;
                    else
                    {

                        Salud = 12;
                        Vidas -= 1;
                        if (Vidas == 0)
                        {
                            Morir();
                            this.arma = "Muerto";
                        }
                    }
                    repDano();                    
                    herirse = false;
                    //herirse por un tiempo

                }
                return true;
            }
            else
                return false;
        }

        public override int Colision2(Bala otro)
        {
            return 0;
        }

        public override int Colision3(Item otro)
        {
            //armas
            if (Bound.Intersects(otro.bound))
            {
                // Weapons are taken only while inventario holds fewer than 3 items; types above 2
                // always apply. Returns the damage after the pickup, or -1 with no contact or no
                // effect.
                if (inventario.Count < 3 || otro.Tipo > 2)
                    switch (otro.Tipo)
                    {
                        case 0:
                            armaselc++;
                            return gun();

                        case 1:
                            armaselc++;
                            return escopeta();

                        case 2:
                            armaselc++;
                            return smg();

                        case 3:
                            cura();
                            botiquines_usados++;
                            return dano;

                        case 4: // ammo 5.56
                            return dano;

                        case 5: //granadas
                            granadasActivas = true;
                            return dano;
                    }
                return -1;
            }
            else
                return -1;

        }

        public override bool Colision4(Granada otro)
        {
            return false;
        }

        public override bool Colision5(Particula otro)
        {
            return false;
        }
        #endregion

    }
}
