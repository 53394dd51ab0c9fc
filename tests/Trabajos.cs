using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Xna.Framework.Media;
using ralroro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public partial class Prueba
{
    Menu menu { get { return Campo<Menu>("MenuPrincipal"); } }

    //J1: la ventana de 1280x720 muestra el video de inicio, luego el menu toma el mando
    public IEnumerable<int> J1()
    {
        yield return 5;
        Reproductor intro = Campo<Reproductor>("r");
        Comprobar(intro.activo && intro.reproductor.State == MediaState.Playing, "el video de inicio no se reproduce");
        Comprobar(GraphicsDevice.PresentationParameters.BackBufferWidth == 1280 && GraphicsDevice.PresentationParameters.BackBufferHeight == 720, "la ventana no es de 1280x720");
        Stopwatch reloj = Stopwatch.StartNew();
        uno.Boton(Mando.Derecha, true);
        foreach (int c in Esperar(() => !intro.activo, "fin del video de inicio")) yield return c;
        Comprobar(reloj.Elapsed.TotalSeconds > 1.5, "el video de inicio duro menos que su Duration");
        Comprobar(menu.ItemActual == 0, "el menu se movio durante el video");
        uno.Boton(Mando.Derecha, false);
        yield return 10;
        Comprobar(menu.Activo && MediaPlayer.State == MediaState.Playing, "no hay menu con su musica");
        foreach (int c in Apretar(uno, Mando.Derecha, () => menu.ItemActual == 1, "el menu no paso al item 1")) yield return c;
    }
}

public class Trabajos
{
    static string Correr(string trabajo)
    {
        ProcessStartInfo inicio = new ProcessStartInfo("dotnet", "\"" + typeof(Prueba).Assembly.Location + "\" " + trabajo);
        inicio.RedirectStandardOutput = true;
        using (Process proceso = Process.Start(inicio))
        {
            var salida = proceso.StandardOutput.ReadToEndAsync();
            if (!proceso.WaitForExit(300000))
                proceso.Kill(true);
            return salida.Result.Trim().Split('\n').Last();
        }
    }

    [Fact] public void J1_Inicio() { Assert.Equal("OK", Correr("J1")); }
}
