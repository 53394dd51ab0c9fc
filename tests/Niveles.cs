/*
 * Plays stretches of the game through the running Game1: each public iterator is a job that Main
 * picks by name, and each number it yields is how many frames Update lets pass before resuming it,
 * so 0 resumes on the next frame. Helpers nest by re-yielding every inner value, which keeps their
 * waits. Scripts press buttons on the virtual controller uno, write game state such as positions
 * and kill counts directly, and check with Comprobar, whose exception ends the run.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using ralroro;

public partial class Prueba
{
    /// <summary>
    /// Read anew on every use, so after a level change it names the first player of the current
    /// Nivel; SiguienteNivel uses that to check the same Jugador was carried over.
    /// </summary>
    Jugador yo { get { return nivel.players[0]; } }

    //Entra al primer nivel con los jugadores dados y le quita la pausa
    IEnumerable<int> EnJuego(int imagen)
    {
        // Start is held until nivel.jugando turns true, for at most 120 frames, so a level stuck
        // in its pause fails here.
        foreach (int c in AlNivel(imagen)) yield return c;
        foreach (int c in Apretar(uno, Mando.Start, () => nivel.jugando, "Start no quito la pausa")) yield return c;
    }

    //Espera a que haya tantos zombies vivos como distancias, deja solo esos y los mueve a esas distancias del jugador
    List<Zombie> zombies = new List<Zombie>();
    /// <summary>
    /// Regular zombies are tipo 1 and not the boss; a killed one leaves tipo 1, which is how these
    /// scripts detect a death. Pending spawns in instanciarZ are dropped so the count stays put,
    /// and zombies[i] ends at distancias[i] from the player, e.g. (300, 0) puts it 300 pixels to
    /// the right.
    /// </summary>
    IEnumerable<int> Zombies(params Vector2[] distancias)
    {
        foreach (int c in Esperar(() => nivel.muertos.Count(m => m.tipo == 1 && !m.isJefe) >= distancias.Length, "no hay zombies")) yield return c;
        nivel.instanciarZ.Clear();
        zombies = nivel.muertos.Where(m => m.tipo == 1 && !m.isJefe).Take(distancias.Length).ToList();
        nivel.muertos.RemoveAll(m => m.tipo == 1 && !m.isJefe && !zombies.Contains(m));
        for (int i = 0; i < distancias.Length; i++)
        {
            zombies[i].Posicion = yo.Posicion + distancias[i];
            zombies[i].Reacomodar();
        }
    }

    //Dispara con el stick derecho hasta que se cumpla la condicion
    IEnumerable<int> Disparar(Vector2 direccion, System.Func<bool> condicion, string que)
    {
        // Components from -1 to 1 scale to the stick's short range, so Vector2.UnitX gives full
        // right deflection; the stick is centered again once the condition holds within 300
        // frames.
        uno.Eje(Mando.DerX, (short)(direccion.X * 32767));
        uno.Eje(Mando.DerY, (short)(direccion.Y * 32767));
        foreach (int c in Esperar(condicion, que, 300)) yield return c;
        uno.Eje(Mando.DerX, 0);
        uno.Eje(Mando.DerY, 0);
    }

    //Toma la llave del nivel y mata a todos los zombies
    IEnumerable<int> LlaveYMatar()
    {
        // Tipo 4 is the key; placing it on the player lets the next frames take it, which clears
        // nivel.itemEx. First throws if the level has no key.
        nivel.items.First(i => i.Tipo == 4).Posicion = yo.Posicion;
        foreach (int c in Esperar(() => !nivel.itemEx, "no se tomo la llave")) yield return c;
        MatarTodos();
    }

    //Juega el escape entre el primer y el segundo nivel: el gatillo derecho lleva el carro, y al llegar al final empieza el nivel siguiente
    IEnumerable<int> Escapar()
    {
        Escape escape = Campo<Escape>("intermedio");
        foreach (int c in Esperar(() => escape.Activo, "no empezo el escape", 600)) yield return c;
        yield return 30;
        Comprobar(escape.Activo && !nivel.Activo, "el escape no se quedo en juego");
        foreach (int c in Apretar(uno, Mando.Start, () => escape.jugando, "Start no quito la pausa del escape")) yield return c;
        Carro carro = escape.players[0];
        float inicio = carro.Posicion.X;
        // Full right trigger drives the cart; the trigger rests at short.MinValue, as Mando sets
        // it, and is put back there before waiting for the end.
        uno.Eje(Mando.GatilloDer, short.MaxValue);
        yield return 30;
        Comprobar(carro.Posicion.X > inicio && Camara2D.posicion.X > 0, "el gatillo no movio el carro y la camara");
        // Two zombies are moved to the front of escape.muertos so the one killed sits right before
        // the one checked: the next frame must remove the dead one, marked pasado = 2, and still
        // move the one after it.
        List<Zombie> vivos = escape.muertos.Where(m => m.tipo == 1).Take(2).ToList();
        escape.muertos.RemoveAll(vivos.Contains);
        escape.muertos.InsertRange(0, vivos);
        vivos[0].Morir();
        vivos[0].pasado = 2;
        Vector2 antes = vivos[1].Posicion;
        yield return 0;
        Comprobar(!escape.muertos.Contains(vivos[0]) && vivos[1].Posicion != antes, "el zombie tras el quitado no se movio con la camara");
        carro.Posicion.X = 1190;
        uno.Eje(Mando.GatilloDer, short.MinValue);
        foreach (int c in Esperar(() => !escape.Activo, "no termino el escape", 600)) yield return c;
    }

    void MatarTodos()
    {
        nivel.instanciarZ.Clear();
        foreach (Zombie z in nivel.muertos.Where(m => m.tipo == 1))
            z.Morir();
    }

    //El D-pad mueve al jugador, los muros lo detienen y la camara avanza hasta su limite
    public IEnumerable<int> Moverse()
    {
        foreach (int c in EnJuego(0)) yield return c;
        // Forty frames of left must move the player yet stop him beyond x 48, one wall tile from
        // the edge, with the camera still at zero.
        Vector2 inicio = yo.Posicion;
        uno.Boton(Mando.Izquierda, true);
        yield return 40;
        uno.Boton(Mando.Izquierda, false);
        Comprobar(yo.Posicion.X < inicio.X && yo.Posicion.X > 48 && Camara2D.posicion == Vector2.Zero, "el muro de la izquierda no detuvo al jugador");
        uno.Boton(Mando.Derecha, true);
        yield return 20;
        Comprobar(yo.Posicion.X > inicio.X && Camara2D.posicion.X > 0, "derecha no movio al jugador y la camara");
        // The zombie 400 pixels below is off screen and must be gone a frame later; the one 300 to
        // the right must keep its world position, screen position plus camera, within 3 pixels
        // while the camera scrolls.
        foreach (int c in Zombies(new Vector2(0, 400), new Vector2(300, 0))) yield return c;
        Vector2 mundo = zombies[1].Posicion + Camara2D.posicion;
        yield return 0;
        Comprobar(!nivel.muertos.Contains(zombies[0]) && Vector2.Distance(zombies[1].Posicion + Camara2D.posicion, mundo) < 3, "el zombie tras el quitado fuera de pantalla no se movio con la camara");
        Vector2 ultima = Vector2.Zero;
        // The player counts as stopped when his position equals the last frame's; ultima starts at
        // zero, so the first check fails unless he is at the origin. Up to 1200 frames allow the
        // walk to the right wall.
        foreach (int c in Esperar(() => { bool quieto = yo.Posicion == ultima; ultima = yo.Posicion; return quieto; }, "el muro de la derecha no detuvo al jugador", 1200)) yield return c;
        uno.Boton(Mando.Derecha, false);
        Comprobar(Camara2D.posicion.X >= nivel.limCamX - 5 && Camara2D.posicion.X < nivel.limCamX + 5, "la camara no quedo en su limite");
        TileMap mapa = Campo<Engine>(nivel, "mapa").Mapa;
        // The pixel one past Centro.X right of the player, moved to world space by adding the
        // camera, must lie in a wall cell of the first layer.
        Vector2 celda = mapa.GetSquareAtPixel(yo.Posicion + new Vector2(yo.Centro.X + 1, 0) + Camara2D.posicion);
        Comprobar(mapa.tileMapLayers[0].obtenerTile((int)celda.X, (int)celda.Y).Colision, "el jugador no se detuvo en el muro");
    }

    //Los zombies aparecen con su animacion y persiguen; una muerte da 100 puntos; su toque quita salud, 20 puntos y al final una vida
    public IEnumerable<int> ZombiesYDisparos()
    {
        foreach (int c in EnJuego(0)) yield return c;
        foreach (int c in Esperar(() => nivel.instanciarZ.Count > 0, "no aparece ninguna animacion de zombie")) yield return c;
        Zombie nuevo = nivel.instanciarZ[0].ainstanciar;
        foreach (int c in Esperar(() => nivel.muertos.Contains(nuevo), "el zombie no salio de su animacion")) yield return c;
        foreach (int c in Zombies(new Vector2(300, 0))) yield return c;
        Zombie z = zombies[0];
        yield return 30;
        Comprobar(z.Posicion.X - yo.Posicion.X < 300, "el zombie no persigue al jugador");
        int puntos = yo.puntos;
        foreach (int c in Disparar(Vector2.UnitX, () => z.tipo != 1, "el disparo no mato al zombie")) yield return c;
        Comprobar(yo.puntos == puntos + 100 && yo.zombiesmuertos == 1, "la muerte no dio 100 puntos");
        foreach (int c in Zombies(Vector2.Zero)) yield return c;
        z = zombies[0];
        int salud = yo.Salud;
        puntos = yo.puntos;
        // herirse true is the state in which a touch hurts, and the touch clears it, as Personajes
        // shows. Two frames with a zombie on the player must cost 1 health and 20 points and kill
        // that zombie.
        yo.herirse = true;
        yield return 2;
        Comprobar(yo.Salud == salud - 1 && yo.puntos == puntos - 20 && z.tipo != 1, "el toque no quito salud y 20 puntos");
        yo.Salud = 1;
        foreach (int c in Esperar(() => yo.herirse, "el jugador sigue herido")) yield return c;
        foreach (int c in Zombies(Vector2.Zero)) yield return c;
        yield return 2;
        Comprobar(yo.Vidas == 2 && yo.Salud == 12, "el toque con salud 1 no quito una vida");
    }

    //Las muertes sueltan armas; se recogen, los gatillos de hombro cambian de arma y la granada mata
    public IEnumerable<int> ItemsYArmas()
    {
        foreach (int c in EnJuego(0)) yield return c;
        // A count of 19 makes the next kill the 20th, which must drop the shotgun, item Tipo 1; 59
        // later does the same for the 60th kill and the grenades, Tipo 5.
        yo.zombiesmuertos = 19;
        foreach (int c in Zombies(new Vector2(200, 0))) yield return c;
        Zombie z = zombies[0];
        foreach (int c in Disparar(Vector2.UnitX, () => z.tipo != 1, "el disparo no mato al zombie")) yield return c;
        Comprobar(nivel.instanciarI.Count == 1 && nivel.instanciarI[0].item.Tipo == 1, "la muerte 20 no solto la escopeta");
        Item escopeta = nivel.instanciarI[0].item;
        foreach (int c in Esperar(() => nivel.items.Contains(escopeta), "la escopeta no aparecio")) yield return c;
        escopeta.Posicion = yo.Posicion;
        foreach (int c in Esperar(() => yo.inventario.Contains(escopeta), "no se recogio la escopeta")) yield return c;
        Comprobar(yo.arma == "escopeta", "no se tomo la escopeta");
        foreach (int c in Apretar(uno, Mando.LB, () => yo.arma == "Gun", "el hombro no cambio de arma")) yield return c;
        yo.zombiesmuertos = 59;
        foreach (int c in Zombies(new Vector2(200, 0))) yield return c;
        z = zombies[0];
        foreach (int c in Disparar(Vector2.UnitX, () => z.tipo != 1, "el disparo no mato al zombie")) yield return c;
        Item granada = nivel.instanciarI.Last().item;
        Comprobar(granada.Tipo == 5, "la muerte 60 no solto las granadas");
        foreach (int c in Esperar(() => nivel.items.Contains(granada), "las granadas no aparecieron")) yield return c;
        granada.Posicion = yo.Posicion;
        foreach (int c in Esperar(() => yo.granadasActivas, "no se recogieron las granadas")) yield return c;
        foreach (int c in Zombies(new Vector2(150, 0), new Vector2(150, 200))) yield return c;
        int muertes = yo.zombiesmuertos;
        // The left trigger held while the right stick aims right throws a grenade; then the
        // trigger goes back to rest.
        uno.Eje(Mando.GatilloIzq, short.MaxValue);
        foreach (int c in Disparar(Vector2.UnitX, () => yo.lstgranadas.Count > 0, "no se lanzo la granada")) yield return c;
        uno.Eje(Mando.GatilloIzq, short.MinValue);
        Granada lanzada = yo.lstgranadas[0];
        foreach (int c in Esperar(() => lanzada.explotada && zombies[0].tipo != 1, "la granada no exploto en el zombie")) yield return c;
        // The second zombie, 200 pixels below the first, is put beside the explosion after
        // detonation and must die within 30 frames, and the kill count must rise.
        zombies[1].Posicion = lanzada.Explosion.PosicionEmisor - new Vector2(16, 16);
        zombies[1].Reacomodar();
        foreach (int c in Esperar(() => zombies[1].tipo != 1, "la explosion no mato al zombie de al lado", 30)) yield return c;
        Comprobar(yo.zombiesmuertos > muertes, "la explosion no conto la muerte");
    }

    //Tomar la llave detiene a los zombies; sin zombies se juega el escape y empieza el nivel siguiente con los mismos jugadores
    public IEnumerable<int> SiguienteNivel()
    {
        foreach (int c in EnJuego(0)) yield return c;
        Jugador jugador = yo;
        Item llave = nivel.items.First(i => i.Tipo == 4);
        llave.Posicion = yo.Posicion + new Vector2(100, 0);
        foreach (int c in Apretar(uno, Mando.Derecha, () => !nivel.itemEx, "no se tomo la llave")) yield return c;
        // Living plus pending zombies may not grow over the next 60 frames, so once the key is
        // taken no new ones come.
        int aparecidos = nivel.muertos.Count + nivel.instanciarZ.Count;
        yield return 60;
        Comprobar(nivel.muertos.Count + nivel.instanciarZ.Count <= aparecidos, "siguen apareciendo zombies");
        MatarTodos();
        jugador.puntos = 500;
        foreach (int c in Escapar()) yield return c;
        Comprobar(Campo<int>("Actual") == 1 && Campo<string>(nivel, "mapadir") == "bosque2" && nivel.Activo && !Campo<List<Nivel>>("Niveles")[0].Activo, "no empezo bosque2");
        foreach (int c in Empezar()) yield return c;
        Comprobar(yo == jugador && jugador.puntos == 500, "el jugador no paso con sus puntos");
    }

    //El jefe se mueve al ser golpeado y cada golpe trae zombies; muerto todo y con la llave salen los creditos, B vuelve al menu y un juego nuevo empieza de cero
    public IEnumerable<int> Jefe()
    {
        foreach (int c in EnJuego(0)) yield return c;
        // Three rounds of key, kills and level change reach the fourth map; only the first change
        // goes through the escape, and each round waits for Actual to equal its number.
        for (int i = 1; i <= 3; i++)
        {
            foreach (int c in LlaveYMatar()) yield return c;
            if (i == 1)
                foreach (int c in Escapar()) yield return c;
            foreach (int c in Esperar(() => Campo<int>("Actual") == i, "no paso de nivel", 600)) yield return c;
            foreach (int c in Empezar()) yield return c;
            foreach (int c in Apretar(uno, Mando.Start, () => nivel.jugando, "Start no quito la pausa")) yield return c;
        }
        Comprobar(Campo<string>(nivel, "mapadir") == "jefefinal2", "no se llego al jefe");
        Zombie jefe = nivel.muertos.Single(m => m.isJefe);
        jefe.Posicion = yo.Posicion + new Vector2(200, 0);
        jefe.Reacomodar();
        Vector2 antes = jefe.Posicion;
        // The private flag JefeGolpeado marks a hit; one hit must bring at least 9 pending spawns
        // and move the boss within 5 frames, and the flag must clear again.
        foreach (int c in Disparar(Vector2.UnitX, () => Campo<bool>(nivel, "JefeGolpeado"), "el disparo no golpeo al jefe")) yield return c;
        Comprobar(nivel.instanciarZ.Count >= 9, "el golpe no trajo zombies");
        yield return 5;
        Comprobar(jefe.Posicion != antes, "el jefe no se movio");
        foreach (int c in Esperar(() => !Campo<bool>(nivel, "JefeGolpeado"), "el jefe no se detuvo")) yield return c;
        jefe.Posicion = yo.Posicion + new Vector2(200, 0);
        jefe.Reacomodar();
        jefe.Salud = 1;
        foreach (int c in Disparar(Vector2.UnitX, () => jefe.tipo != 1, "el ultimo golpe no mato al jefe")) yield return c;
        foreach (int c in LlaveYMatar()) yield return c;
        // The credits player is a private Reproductor; its VideoPlayer reports Playing only until
        // the video's Duration has passed, and jugadoresMuertos marks their end.
        Reproductor creditos = Campo<Reproductor>("reproductorCreditos");
        foreach (int c in Esperar(() => creditos.reproductor.State == MediaState.Playing, "no salen los creditos", 600)) yield return c;
        foreach (int c in Esperar(() => nivel.jugadoresMuertos, "no terminaron los creditos")) yield return c;
        Nivel viejo = nivel;
        // B from the credits must reopen the menu, and a new game from it must be a new Nivel on
        // ciudad2 with 0 points.
        foreach (int c in Apretar(uno, Mando.B, () => menu.Activo, "B no volvio al menu")) yield return c;
        foreach (int c in AlNivel(0)) yield return c;
        Comprobar(nivel != viejo && Campo<string>(nivel, "mapadir") == "ciudad2" && yo.puntos == 0, "el juego nuevo no empezo de cero");
    }

    //Sin vidas se muestra el fin del juego y B vuelve al menu
    public IEnumerable<int> FinDelJuego()
    {
        foreach (int c in EnJuego(0)) yield return c;
        // With one life and 1 health, a zombie on the player takes the last life, which must end
        // the game.
        yo.Vidas = 1;
        yo.Salud = 1;
        foreach (int c in Zombies(Vector2.Zero)) yield return c;
        foreach (int c in Esperar(() => nivel.jugadoresMuertos, "no termino el juego")) yield return c;
        foreach (int c in Apretar(uno, Mando.B, () => menu.Activo, "B no volvio al menu")) yield return c;
    }
}
