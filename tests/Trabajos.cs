/*
 * Drives the game with scripted controller input and checks its state, then runs each script in
 * its own process as an xUnit test. Each scenario in Prueba is an iterator that yields numbers
 * between steps. Scenarios compose helpers such as AlMenu, AlNivel and Empezar by re-yielding
 * their values with foreach. Game objects are looked up by name through Campo and checked with
 * Comprobar, while Esperar and Apretar take a condition and a failure message. Trabajos launches
 * the test assembly with a scenario name and takes the last line the process prints as the
 * verdict.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using ralroro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public partial class Prueba
{
    /// <summary>
    /// Looked up again on every access, so it always follows the game's current menu object.
    /// </summary>
    Menu menu { get { return Campo<Menu>("MenuPrincipal"); } }

    //La ventana de 1280x720 muestra el video de inicio, luego el menu toma el mando
    public IEnumerable<int> Inicio()
    {
        yield return 5;
        Reproductor intro = Campo<Reproductor>("reproductorIntro");
        // The intro must already be playing after the first yield of 5, and the back buffer must
        // match the 1280x720 window.
        Comprobar(intro.activo && intro.reproductor.State == MediaState.Playing, "el video de inicio no se reproduce");
        Comprobar(GraphicsDevice.PresentationParameters.BackBufferWidth == 1280 && GraphicsDevice.PresentationParameters.BackBufferHeight == 720, "la ventana no es de 1280x720");
        // Derecha is held through the whole video. The stopwatch and the ItemActual check below
        // show that the held button neither cut the video short nor moved the menu.
        Stopwatch reloj = Stopwatch.StartNew();
        uno.Boton(Mando.Derecha, true);
        foreach (int c in Esperar(() => !intro.activo, "fin del video de inicio")) yield return c;
        Comprobar(reloj.Elapsed.TotalSeconds > 1.5, "el video de inicio duro menos que su Duration");
        Comprobar(menu.ItemActual == 0, "el menu se movio durante el video");
        // Released before the menu takes over, so the press in Apretar below starts from a
        // released button.
        uno.Boton(Mando.Derecha, false);
        yield return 10;
        Comprobar(menu.Activo && MediaPlayer.State == MediaState.Playing, "no hay menu con su musica");
        foreach (int c in Apretar(uno, Mando.Derecha, () => menu.ItemActual == 1, "el menu no paso al item 1")) yield return c;
    }

    //Espera el fin del video de inicio y lleva la seleccion del menu al item dado
    IEnumerable<int> AlMenu(int item)
    {
        Reproductor intro = Campo<Reproductor>("reproductorIntro");
        foreach (int c in Esperar(() => !intro.activo, "fin del video de inicio")) yield return c;
        yield return 10;
        // Right moves one item per press and wraps around, so repeated presses reach any item.
        // From item 0, as Inicio finds it, item 3 takes three presses, and each press must change
        // ItemActual.
        while (menu.ItemActual != item)
        {
            int antes = menu.ItemActual;
            foreach (int c in Apretar(uno, Mando.Derecha, () => menu.ItemActual != antes, "el menu no se movio")) yield return c;
        }
    }

    //Izquierda y derecha mueven la seleccion dando la vuelta, con su sonido; el item elegido crece
    public IEnumerable<int> SeleccionDelMenu()
    {
        foreach (int c in AlMenu(0)) yield return c;
        SoundEffectInstance sonido = Campo<SoundEffectInstance>("instamenu");
        // From item 0, Izquierda must wrap to the last item, 3, with the menu sound instance
        // playing at that moment.
        foreach (int c in Apretar(uno, Mando.Izquierda, () => menu.ItemActual == 3 && sonido.State == SoundState.Playing, "izquierda no dio la vuelta al item 3 con su sonido")) yield return c;
        // Full right deflection of the left stick must also move the selection, wrapping 3 back to
        // 0. It is held while waiting, with a cap of 60.
        uno.Eje(Mando.IzqX, short.MaxValue);
        foreach (int c in Esperar(() => menu.ItemActual == 0, "el stick no dio la vuelta al item 0", 60)) yield return c;
        // The stick is centred and 30 is yielded so the scale animation settles before it is read.
        uno.Eje(Mando.IzqX, 0);
        yield return 30;
        List<double> escala = Campo<List<double>>(menu, "escala");
        // The selected item must reach a scale of at least 1.5, while item 3, just left, drops
        // back to 1 or below.
        Comprobar(escala[0] >= 1.5 && escala[3] <= 1, "el item elegido no crecio");
    }

    //A en "Como jugar" muestra las instrucciones y B vuelve al menu
    public IEnumerable<int> ComoJugar()
    {
        foreach (int c in AlMenu(1)) yield return c;
        foreach (int c in Apretar(uno, Mando.A, () => Campo<bool>("comoActivo"), "no se muestran las instrucciones")) yield return c;
        yield return 30;
        // The instructions must still be up 30 later, so the A press did not toggle them straight
        // back off.
        Comprobar(Campo<bool>("comoActivo"), "las instrucciones no se quedan");
        foreach (int c in Apretar(uno, Mando.B, () => !Campo<bool>("comoActivo") && menu.Activo, "B no volvio al menu")) yield return c;
    }

    //A en "Alternar Pantalla" cambia a pantalla completa
    public IEnumerable<int> PantallaCompleta()
    {
        foreach (int c in AlMenu(2)) yield return c;
        GraphicsDeviceManager graficos = Campo<GraphicsDeviceManager>("graphics");
        foreach (int c in Apretar(uno, Mando.A, () => graficos.IsFullScreen, "no paso a pantalla completa")) yield return c;
    }

    //A en "Salir" termina el programa
    public IEnumerable<int> Salir()
    {
        foreach (int c in AlMenu(3)) yield return c;
        // The condition never holds, so this step can only end with the program exiting.
        // Trabajos.Salir therefore expects SALIO as the last output line instead of OK.
        foreach (int c in Apretar(uno, Mando.A, () => false, "A en Salir no termino el programa")) yield return c;
    }

    /// <summary>
    /// Current level: the entry of Niveles at index Actual, read fresh on each access.
    /// </summary>
    Nivel nivel { get { return Campo<List<Nivel>>("Niveles")[Campo<int>("Actual")]; } }

    //Elige Iniciar y la imagen dada del submenu, salta la historia y espera el nivel en pausa
    IEnumerable<int> AlNivel(int imagen)
    {
        foreach (int c in AlMenu(0)) yield return c;
        // menu.jugadores turning true marks the player-count submenu as open.
        foreach (int c in Apretar(uno, Mando.A, () => menu.jugadores, "Iniciar no abrio el submenu")) yield return c;
        // Image 0 is the submenu's starting selection, and image 1 needs one press right.
        if (imagen == 1)
            foreach (int c in Apretar(uno, Mando.Derecha, () => menu.ItemActualsub == 1, "el submenu no se movio")) yield return c;
        foreach (int c in Apretar(uno, Mando.A, () => nivel.Activo && !menu.Activo, "no empezo el nivel")) yield return c;
        foreach (int c in Empezar()) yield return c;
    }

    //Salta la historia del nivel, si tiene, con Back y espera el fin de su video
    IEnumerable<int> Empezar()
    {
        Reproductor historia = Campo<Reproductor>(nivel, "reproductorHistoria"), video = Campo<Reproductor>(nivel, "reproductorNivel");
        // A level may have no story video, and then only the level video is waited on.
        if (historia != null)
        {
            // Back is pressed only once the story is really playing, with the wait capped at 30.
            foreach (int c in Esperar(() => historia.activo && historia.reproductor.State == MediaState.Playing, "no se ve la historia", 30)) yield return c;
            foreach (int c in Apretar(uno, Mando.Back, () => !historia.activo, "Back no salto la historia")) yield return c;
        }
        // Skipping the story must hand over at once to the level video.
        Comprobar(video.activo, "no se ve el video del nivel");
        foreach (int c in Esperar(() => !video.activo, "fin del video del nivel")) yield return c;
        yield return 10;
    }

    //Un jugador: Iniciar y la primera imagen llevan a ciudad2, que empieza en pausa con su HUD; al jugar su mensaje crece 3 s
    public IEnumerable<int> UnJugador()
    {
        foreach (int c in AlNivel(0)) yield return c;
        // Index 0 of Niveles is expected to load the ciudad2 map.
        Comprobar(Campo<int>("Actual") == 0 && Campo<string>(nivel, "mapadir") == "ciudad2", "no es el nivel 1");
        Comprobar(!nivel.jugando && nivel.players.Count == 1, "el nivel no empezo en pausa con un jugador");
        TextoS mensaje = Campo<List<TextoS>>("Letras")[0];
        // While paused, the first entry of Letras is shown at its normal scale of 1.
        Comprobar(mensaje.Activo && mensaje.Escala == 1f, "el mensaje del nivel no espera la pausa");
        foreach (int c in Apretar(uno, Mando.Start, () => nivel.jugando, "Start no quito la pausa")) yield return c;
        // Once Start takes effect, the message must already be larger than 1, and it must then
        // switch off within a wait cap of 300.
        Comprobar(mensaje.Activo && mensaje.Escala > 1f, "el mensaje del nivel no crece al jugar");
        foreach (int c in Esperar(() => !mensaje.Activo, "el mensaje del nivel no se apago a los 3 s", 300)) yield return c;
    }

    //Dos jugadores: la segunda imagen agrega al jugador 2 del segundo mando a cada nivel
    public IEnumerable<int> DosJugadores()
    {
        // The second pad must exist before the submenu choice, because the two-player image adds
        // player 2 to every level in Niveles, not only the current one.
        dos = new Mando();
        foreach (int c in AlNivel(1)) yield return c;
        Comprobar(Campo<List<Nivel>>("Niveles").All(n => n.players.Count == 2 && n.players[1].numero == 2), "falta el jugador 2 en algun nivel");
        Jugador segundo = nivel.players[1];
        foreach (int c in Apretar(dos, Mando.Start, () => nivel.jugando, "Start del segundo mando no quito la pausa")) yield return c;
        Vector2 antes = segundo.Posicion;
        // Holding Abajo for 20 must raise player 2's Y, since screen Y grows downward.
        dos.Boton(Mando.Abajo, true);
        yield return 20;
        dos.Boton(Mando.Abajo, false);
        Comprobar(segundo.Posicion.Y > antes.Y, "el segundo mando no mueve al jugador 2");
    }

    //Start pone y quita la pausa del nivel
    public IEnumerable<int> Pausa()
    {
        foreach (int c in AlNivel(0)) yield return c;
        foreach (int c in Apretar(uno, Mando.Start, () => nivel.jugando, "Start no quito la pausa")) yield return c;
        // Each Start press toggles jugando.
        foreach (int c in Apretar(uno, Mando.Start, () => !nivel.jugando, "Start no puso la pausa")) yield return c;
    }
}

/// <summary>
/// Runs each scenario as a separate dotnet process. The assembly attribute disables
/// parallelization, so only one game process runs at a time.
/// </summary>
public class Trabajos
{
    public static string Correr(string trabajo)
    {
        // Starts the test assembly itself through dotnet, quoting its path and passing the
        // scenario name as the argument.
        ProcessStartInfo inicio = new ProcessStartInfo("dotnet", "\"" + typeof(Prueba).Assembly.Location + "\" " + trabajo);
        inicio.RedirectStandardOutput = true;
        using (Process proceso = Process.Start(inicio))
        {
            // Reading starts before the wait, so a full output pipe cannot block the child process
            // while it runs.
            var salida = proceso.StandardOutput.ReadToEndAsync();
            // Waits up to 300000 ms, five minutes. On timeout, Kill(true) ends the whole process
            // tree, which closes the pipe and lets the read finish.
            if (!proceso.WaitForExit(300000))
                proceso.Kill(true);
            // Only the last line counts. Trim drops the trailing newline and any trailing \r, so
            // output ending in OK returns exactly "OK", while empty output yields "" and the
            // assertion fails.
            return salida.Result.Trim().Split('\n').Last();
        }
    }

    /// <summary>
    /// Each Fact passes its own method name as the scenario name.
    /// </summary>
    [Fact] public void Inicio() { Assert.Equal("OK", Correr("Inicio")); }
    [Fact] public void SeleccionDelMenu() { Assert.Equal("OK", Correr("SeleccionDelMenu")); }
    [Fact] public void ComoJugar() { Assert.Equal("OK", Correr("ComoJugar")); }
    [Fact] public void PantallaCompleta() { Assert.Equal("OK", Correr("PantallaCompleta")); }
    [Fact] public void Salir() { Assert.Equal("SALIO", Correr("Salir")); }
    [Fact] public void UnJugador() { Assert.Equal("OK", Correr("UnJugador")); }
    [Fact] public void DosJugadores() { Assert.Equal("OK", Correr("DosJugadores")); }
    [Fact] public void Moverse() { Assert.Equal("OK", Correr("Moverse")); }
    [Fact] public void ZombiesYDisparos() { Assert.Equal("OK", Correr("ZombiesYDisparos")); }
    [Fact] public void ItemsYArmas() { Assert.Equal("OK", Correr("ItemsYArmas")); }
    [Fact] public void SiguienteNivel() { Assert.Equal("OK", Correr("SiguienteNivel")); }
    [Fact] public void Jefe() { Assert.Equal("OK", Correr("Jefe")); }
    [Fact] public void FinDelJuego() { Assert.Equal("OK", Correr("FinDelJuego")); }
    [Fact] public void Pausa() { Assert.Equal("OK", Correr("Pausa")); }
}
