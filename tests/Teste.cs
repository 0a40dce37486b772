/*
 * Gives each test a fresh engine and reset game statics through the base constructor. It also
 * provides helpers to load a scene, step frames, build positioned objects with box colliders, and
 * find or count objects by name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The engine is static: each test starts from an empty one and the game's statics as a new run has them.</summary>
public abstract class Teste
{
    protected Teste()
    {
        Engine.Reset();
        // The test starts windowed at 1920x1080, so a resolution test sees fullScreen change.
        Screen.SetResolution(1920, 1080, false);
        PauseResume.gameIsPaused = false;
        Dialog.isDialog = false;
        WeapoSwitching.selectedWeapon = 0;
        AgentScript1.isFired = false;
        Bacamarte.canFire = true;
        Bacamarte.canReload = true;
        Cenas.Registrar();
    }

    protected static void Carregar(string cena)
    {
        SceneManager.LoadScene(cena);
        // One step makes the loaded scene's objects findable before the test looks them up.
        Engine.Step();
    }

    protected static void Quadros(int n)
    {
        for (int i = 0; i < n; i++) Engine.Step();
    }

    protected static GameObject Obj(string nome, float x = 0, float y = 0, string tag = "Untagged")
    {
        var g = new GameObject(nome) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    protected static BoxCollider2D Caixa(GameObject g, bool gatilho = false)
    {
        var c = g.AddComponent<BoxCollider2D>();
        c.isTrigger = gatilho;
        return c;
    }

    /// <summary>
    /// Throws if no object of that type has the name, since First finds no match.
    /// </summary>
    protected static T Um<T>(string nome) where T : Component =>
        Object.FindObjectsOfType<T>().First(c => c.gameObject.name == nome);

    /// <summary>
    /// Counts objects by name through Transform, which every GameObject has.
    /// </summary>
    protected static int Contar(string nome) =>
        Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == nome);
}
