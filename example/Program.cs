/*
 * Runs the game as a text session. It registers the scenes, loads the menu and steps one frame so
 * the menu is built, then applies one command per input line. An accepted command prints a state
 * line; a rejected one is echoed after "?" with no frame run. The loop ends at the end of input or
 * once Application.Quit raises quitting.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host: loads the menu and then reads one step a line from standard input, printing the state
/// after each: press NAME, release NAME, axis NAME VALUE, mouse X Y, click OBJECT, wait SECONDS.
/// </summary>
public static class Program
{
    public static void Main()
    {
        bool sair = false;
        Application.quitting += () => sair = true;
        Cenas.Registrar();
        SceneManager.LoadScene("Menu");
        // LoadScene only marks the menu as pending; this Step builds it and runs the Start
        // methods.
        Engine.Step();

        string linha;
        while (!sair && (linha = Console.ReadLine()) != null)
        {
            // Only spaces separate words, and repeated spaces are dropped.
            string[] p = linha.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0) continue;
            if (!Passo(p))
            {
                Console.WriteLine("? " + linha);
                continue;
            }
            Console.WriteLine(Estado());
        }
    }

    static bool Passo(string[] p)
    {
        var inv = CultureInfo.InvariantCulture;
        float a = 0, b = 0;
        switch (p[0])
        {
            // A wrong word count or an unparsable number falls out of the switch and counts as
            // unknown. Numbers use the invariant culture, so 0.5 parses and 0,5 does not.
            case "press" when p.Length == 2: Input.Press(p[1]); return true;
            case "release" when p.Length == 2: Input.Release(p[1]); return true;
            case "axis" when p.Length == 3 && float.TryParse(p[2], NumberStyles.Float, inv, out a):
                Input.SetAxis(p[1], a); return true;
            case "mouse" when p.Length == 3 && float.TryParse(p[1], NumberStyles.Float, inv, out a) && float.TryParse(p[2], NumberStyles.Float, inv, out b):
                Input.mousePosition = new Vector3(a, b, 0); return true;
            case "click" when p.Length == 2: return Cenas.Clicar(p[1]);
            case "wait" when p.Length == 2 && float.TryParse(p[1], NumberStyles.Float, inv, out a):
                // wait 0 runs no frame but still prints the state.
                Engine.Run(a); return true;
        }
        return false;
    }

    static string Estado()
    {
        Scene cena = SceneManager.GetActiveScene();
        string linha = string.Format(CultureInfo.InvariantCulture, "t={0:F2} cena={1}", Time.time, cena.name);
        // Level values are added only while Fase1 is active and has been built.
        if (cena.name == "Fase1" && Cenas.player != null)
        {
            linha += " vida=" + Cenas.player.vida + " pente=" + Cenas.hud.nBalasUIPente.text + " reserva=" + Cenas.hud.nBalasUI.text
                + " arma=" + WeapoSwitching.selectedWeapon + " objetivo=\"" + Cenas.hud.objetivo.text + "\" pausa=" + PauseResume.gameIsPaused;
            if (Dialog.isDialog) linha += " fala=\"" + Cenas.fala.text + "\"";
        }
        return linha;
    }
}
