// Drives the real Game1 in a process of its own (MonoGame allows one Game a process): Main runs
// one job's script, frame by frame, with SDL virtual controllers, and prints OK when it ends.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using stzgame;

public class Mando
{
    [DllImport("libSDL2-2.0.so.0")] static extern int SDL_JoystickAttachVirtual(int tipo, int ejes, int botones, int hats);
    [DllImport("libSDL2-2.0.so.0")] static extern IntPtr SDL_JoystickOpen(int indice);
    [DllImport("libSDL2-2.0.so.0")] static extern int SDL_JoystickSetVirtualButton(IntPtr mando, int boton, byte valor);
    [DllImport("libSDL2-2.0.so.0")] static extern int SDL_JoystickSetVirtualAxis(IntPtr mando, int eje, short valor);
    public const int A = 0, B = 1, Back = 4, Start = 6, LB = 9, RB = 10, Arriba = 11, Abajo = 12, Izquierda = 13, Derecha = 14;
    public const int IzqX = 0, IzqY = 1, DerX = 2, DerY = 3, GatilloIzq = 4, GatilloDer = 5;
    IntPtr mando;

    public Mando()
    {
        mando = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 1));
        Eje(GatilloIzq, short.MinValue);
        Eje(GatilloDer, short.MinValue);
    }

    public void Boton(int boton, bool apretado) { SDL_JoystickSetVirtualButton(mando, boton, (byte)(apretado ? 1 : 0)); }
    public void Eje(int eje, short valor) { SDL_JoystickSetVirtualAxis(mando, eje, valor); }
}

public partial class Prueba : Game1
{
    IEnumerator<int> guion;
    int espera;
    public string resultado;
    public Mando uno, dos;

    public static int Main(string[] args)
    {
        using (Prueba juego = new Prueba())
        {
            MethodInfo trabajo = typeof(Prueba).GetMethod(args[0]);
            juego.guion = ((IEnumerable<int>)trabajo.Invoke(juego, null)).GetEnumerator();
            try { juego.Run(); }
            catch (Exception e) { Console.WriteLine("FALLO " + e.Message); return 1; }
            Console.WriteLine(juego.resultado ?? "SALIO");
        }
        return 0;
    }

    protected override void Update(GameTime gameTime)
    {
        if (uno == null)
            uno = new Mando();
        base.Update(gameTime);
        if (espera-- > 0 || resultado != null)
            return;
        if (guion.MoveNext())
            espera = guion.Current;
        else
        {
            resultado = "OK";
            Exit();
        }
    }

    //Lee un campo, privado o no, de un objeto del juego
    public static T Campo<T>(object objeto, string nombre)
    {
        for (Type t = objeto.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(nombre, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (f != null)
                return (T)f.GetValue(objeto);
        }
        throw new MissingFieldException(nombre);
    }
    public T Campo<T>(string nombre) { return Campo<T>(this, nombre); }

    public static void Comprobar(bool condicion, string que)
    {
        if (!condicion)
            throw new Exception(que);
    }

    //Espera cuadro a cuadro hasta que se cumpla la condicion, a lo sumo maximo cuadros
    public IEnumerable<int> Esperar(Func<bool> condicion, string que, int maximo = 900)
    {
        for (int i = 0; !condicion(); i++)
        {
            Comprobar(i < maximo, "no llego: " + que);
            yield return 0;
        }
    }

    //Aprieta un boton hasta que se cumpla la condicion y lo suelta
    public IEnumerable<int> Apretar(Mando mando, int boton, Func<bool> condicion, string que)
    {
        mando.Boton(boton, true);
        foreach (int c in Esperar(condicion, que, 120)) yield return c;
        mando.Boton(boton, false);
        yield return 10;
    }
}
