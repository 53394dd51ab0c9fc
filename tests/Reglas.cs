/*
 * Checks single rules of the game's parts. The Prueba jobs load content through the running game
 * and end in yield break, so each finishes on its first Update, where a failed Comprobar throws
 * out of Run. The Reglas facts run them by name and expect OK, and test Menu, Reproductor and
 * Camara2D directly.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ralroro;
using Xunit;

//Reglas de las piezas que necesitan el juego en marcha (texturas, contenido): cada grupo corre en su proceso
public partial class Prueba
{
    Texture2D Textura(string nombre) { return Content.Load<Texture2D>(nombre); }

    //Engine lee el mapa en capas y casillas; TileMap pasa de pixeles a casillas; TileSheet da los rectangulos
    public IEnumerable<int> Mapa()
    {
        // Niveles[0] and its mapa are private; the first level is one layer of 48 by 28 tiles, 48
        // pixels each.
        Engine motor = Campo<Engine>(Campo<List<Nivel>>("Niveles")[0], "mapa");
        TileMap mapa = motor.Mapa;
        TileMapLayer capa = mapa.tileMapLayers[0];
        Comprobar(mapa.NumXTiles == 48 && mapa.NumYTiles == 28 && mapa.tileMapLayers.Count == 1 && motor.TamTiles == 48, "medidas del mapa");
        // tamanoPantalla holds the last pixel index: 48 * 48 - 1 = 2303 by 28 * 48 - 1 = 1343.
        Comprobar(mapa.tamanoPantalla == new Vector2(48 * 48 - 1, 28 * 48 - 1), "tamano de pantalla del mapa");
        Comprobar(capa.obtenerTile(47, 1).Colision && capa.obtenerTile(1, 27).Colision && capa.obtenerTile(47, 1).Tipo == 2, "el borde no es muro");
        Comprobar(!capa.obtenerTile(46, 26).Colision && capa.obtenerTile(46, 26).Tipo == 1, "el interior no es piso");
        Rectangle rect;
        // Type 3 has no rectangle, so obtenerRectangulo leaves rect at new Rectangle(), which
        // equals Rectangle.Empty.
        Tile muro = new Tile(2), fuera = new Tile(3);
        capa.sheet.obtenerRectangulo(ref muro, out rect);
        Comprobar(rect == new Rectangle(48, 0, 48, 48), "rectangulo del muro");
        capa.sheet.obtenerRectangulo(ref fuera, out rect);
        Comprobar(rect == Rectangle.Empty, "un tipo sin rectangulo no da uno vacio");
        // Pixels divide by 48: (100, 47) is cell (2, 0); cell (2, 1) spans 96 to 144 across and 48
        // to 96 down, center (120, 72).
        Comprobar(mapa.GetSquareAtPixel(new Vector2(100, 47)) == new Vector2(2, 0) && mapa.GetSquareByPixelY(48) == 1, "pixel a casilla");
        Comprobar(mapa.GetSquareCenter(2, 1) == new Vector2(120, 72) && mapa.SquareWorldRectangle(2, 1) == new Rectangle(96, 48, 48, 48), "casilla a pixel");
        // With the camera at (10, 20) the screen rectangle starts at (96 - 10, 48 - 20) = (86,
        // 28).
        Camara2D.posicion = new Vector2(10, 20);
        Comprobar(mapa.SquareScreenRectangle(2, 1) == new Rectangle(86, 28, 48, 48), "casilla a pantalla con la camara");
        Camara2D.posicion = Vector2.Zero;
        yield break;
    }

    //Salud y vidas del jugador, dano de las balas al zombie, recoger items y cambiar de arma
    public IEnumerable<int> Personajes()
    {
        // Both start at (100, 100) so they overlap; the first touch takes 1 of 12 health and
        // clears herirse, after which a touch takes nothing.
        Jugador j = new Jugador(this, new Vector2(33, 48), new Vector2(100, 100), "img\\chr\\player1", 4, 12, "bala1", 1);
        Zombie z = new Zombie(this, new Vector2(32, 32), new Vector2(100, 100), "img\\chr\\zombie1", 3, 80, 0);
        Comprobar(j.Colision(z) && j.Salud == 11 && !j.herirse, "el toque no quito salud");
        Comprobar(j.Colision(z) && j.Salud == 11, "herido, el toque volvio a quitar salud");
        j.herirse = true;
        j.Salud = 1;
        Comprobar(j.Colision(z) && j.Salud == 12 && j.Vidas == 2, "con salud 1 no se perdio una vida");
        j.herirse = true;
        j.Salud = 1;
        j.Vidas = 1;
        Comprobar(j.Colision(z) && j.Vidas == 0 && j.tipo == 3, "sin vidas el jugador no murio");

        Texture2D bala = Textura("img\\bal\\bala1");
        // At dano 32 a zombie of 80 goes to 48, then 16, then dies; Colision2 returns 2 for a
        // miss, 1 for a wounding hit and 0 for the kill.
        z.dano = 32;
        Comprobar(z.Colision2(new Bala(bala, new Vector2(500, 500), Vector2.UnitX, 8, 800, 0)) == 2 && z.Salud == 80, "una bala lejos hirio");
        Comprobar(z.Colision2(new Bala(bala, z.Posicion, Vector2.UnitX, 8, 800, 0)) == 1 && z.Salud == 48 && z.tipo == 1, "la bala no hirio");
        z.Colision2(new Bala(bala, z.Posicion, Vector2.UnitX, 8, 800, 0));
        Comprobar(z.Colision2(new Bala(bala, z.Posicion, Vector2.UnitX, 8, 800, 0)) == 0 && z.tipo == 3, "la tercera bala no mato");

        j = new Jugador(this, new Vector2(33, 48), new Vector2(100, 100), "img\\chr\\player1", 4, 12, "bala1", 1);
        Texture2D tex = Textura("img\\itm\\kit");
        Comprobar(j.Colision3(new Item(tex, new Vector2(500, 500), 1)) == -1, "se recogio un item lejano");
        Comprobar(j.Colision3(new Item(tex, j.Posicion, 1)) == 80 && j.arma == "escopeta" && j.armaselc == 1, "no se tomo la escopeta");
        j.inventario.Add(new Item(tex, j.Posicion, 1));
        j.inventario.Add(new Item(tex, j.Posicion, 2));
        Comprobar(j.Colision3(new Item(tex, j.Posicion, 2)) == -1 && j.armaselc == 1, "con tres armas se tomo otra");
        j.Salud = 5;
        Comprobar(j.Colision3(new Item(tex, j.Posicion, 3)) == 80 && j.Salud == 6 && j.botiquines_usados == 1, "el botiquin no curo");
        j.Salud = 12;
        j.Colision3(new Item(tex, j.Posicion, 3));
        Comprobar(j.Salud == 12, "el botiquin paso de 12");
        Comprobar(j.Colision3(new Item(tex, j.Posicion, 5)) == 80 && j.granadasActivas, "no se tomaron las granadas");

        // The selection wraps both ways over three weapons, 1 to 2 to 0 going up and 0 to 2 going
        // down; with one weapon it stays at 0.
        Comprobar(j.cambiar_arma(1) == 20 && j.arma == "smg" && j.cambiar_arma(1) == 32 && j.armaselc == 0, "el hombro no sube y da la vuelta");
        Comprobar(j.cambiar_arma(-1) == 20 && j.armaselc == 2, "el hombro no baja y da la vuelta");
        j.inventario.RemoveRange(1, 2);
        j.armaselc = 0;
        j.gun();
        Comprobar(j.cambiar_arma(1) == 32 && j.armaselc == 0, "con una sola arma se cambio");
        yield break;
    }

    //Vida de las particulas y del motor que las lanza
    public IEnumerable<int> Particulas()
    {
        Texture2D fuego = Textura("img\\itm\\fire");
        // Velocity (1, -1) takes (100, 100) to (101, 99); lifetime 3 becomes 2.
        Particula p = new Particula(fuego, new Vector2(100, 100), new Vector2(1, -1), 0, 0.1f, Color.White, 0.5f, 3);
        p.Update();
        Comprobar(p.Posicion == new Vector2(101, 99) && p.TiempodeVida == 2, "la particula no se movio ni envejecio");
        Comprobar(p.Bound.Min == new Vector3(93, 91, 0) && p.Bound.Max == new Vector3(109, 107, 0), "la caja de la particula no cubre su textura escalada");

        MotorParticulas motor = new MotorParticulas(fuego, new Vector2(50, 50));
        // Each update passes 100 ms. The first launches 5 particles; after the second, 9 remain, 5
        // - 1 + 5; the eighth, at 800 ms, returns 1 and stops the motor.
        GameTime cuadro = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(100));
        Comprobar(motor.Update(cuadro) == 0 && motor.particulas.Count == 5, "el motor no lanzo particulas");
        motor.particulas[0].TiempodeVida = 1;
        motor.Update(cuadro);
        Comprobar(motor.particulas.Count == 9, "la particula sin vida no se quito");
        for (int i = 0; i < 5; i++)
            motor.Update(cuadro);
        Comprobar(motor.Update(cuadro) == 1 && !motor.Activo, "el motor no se apago a los 800 ms");
        yield break;
    }
}

public class Reglas
{
    [Fact] public void Mapa_LecturaYCasillas() { Assert.Equal("OK", Trabajos.Correr("Mapa")); }
    [Fact] public void Personajes_SaludDanoItemsYArmas() { Assert.Equal("OK", Trabajos.Correr("Personajes")); }
    [Fact] public void Particulas_Vida() { Assert.Equal("OK", Trabajos.Correr("Particulas")); }

    [Fact]
    public void Menu_SeleccionDaLaVuelta()
    {
        // With four items at x 0 to 3, stepping back from item 0 wraps to 3 and rotates the
        // positions to 1, 2, 3, 0; stepping forward undoes both.
        Menu menu = new Menu(Color.White, Color.Red, null);
        for (int i = 0; i < 4; i++)
            menu.addItemMenu("item" + i, new Vector2(i, 0), null);
        menu.addItemMenusub(null, Vector2.Zero);
        menu.addItemMenusub(null, Vector2.One);
        menu.seleccionarAnterior();
        Assert.Equal(3, menu.ItemActual);
        List<Vector2> posiciones = Prueba.Campo<List<Vector2>>(menu, "posicionItems");
        Assert.Equal(new[] { 1f, 2, 3, 0 }, posiciones.ConvertAll(p => p.X));
        menu.seleccionarSiguiente();
        Assert.Equal(0, menu.ItemActual);
        Assert.Equal(new[] { 0f, 1, 2, 3 }, posiciones.ConvertAll(p => p.X));
        // With jugadores set, selection moves in the two-entry sub menu, wrapping either way,
        // while ItemActual stays 0.
        menu.jugadores = true;
        menu.seleccionarSiguiente();
        menu.seleccionarSiguiente();
        Assert.Equal(0, menu.ItemActualsub);
        menu.seleccionarAnterior();
        Assert.Equal(1, menu.ItemActualsub);
        Assert.Equal(0, menu.ItemActual);
    }

    [Fact]
    public void Reproductor_CuentaReproduccionesYSeApaga()
    {
        // Play returns false until the count is used up; then the zero-length clip leaves activo
        // false, while the one-minute clip, still within its Duration, keeps it true.
        Reproductor corto = new Reproductor(new VideoPlayer(), new Video(), 2);
        Assert.False(corto.Play());
        Assert.False(corto.Play());
        Assert.True(corto.Play());
        Assert.False(corto.activo);
        Reproductor largo = new Reproductor(new VideoPlayer(), new Video { Duration = TimeSpan.FromMinutes(1) }, 1);
        Assert.False(largo.Play());
        Assert.True(largo.Play());
        Assert.True(largo.activo);
    }

    [Fact]
    public void Camara2D_LimitaAlMundo()
    {
        // A 10 by 5 map of 48-pixel tiles is 480 by 240, so on a 100-pixel screen X clamps to 380
        // and Y to 0; WorldToScreen gives (10 - 380, 50 - 0).
        Camara2D.numXTiles = 10;
        Camara2D.numYTiles = 5;
        Camara2D.anchoTile = Camara2D.altoTile = 48;
        Camara2D.TamanoPantalla = new Vector2(100, 100);
        Camara2D.Posicion = new Vector2(1000, -5);
        Assert.Equal(new Vector2(380, 0), Camara2D.Posicion);
        Assert.True(Camara2D.aCambiado);
        Camara2D.reiniciarCambios();
        Assert.False(Camara2D.aCambiado);
        Assert.Equal(new Vector2(-370, 50), Camara2D.WorldToScreen(new Vector2(10, 50)));
        // The camera is static, so it is reset for later tests in the process.
        Camara2D.posicion = Vector2.Zero;
    }
}
