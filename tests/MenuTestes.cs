/*
 * Drives the menu scene through named button clicks and checks the results: the quit event,
 * loading the first level, showing one settings panel at a time, switching resolution and paging
 * through the how-to-play screen. Each test loads the scene through the base class, clicks with
 * Cenas.Clicar and steps the engine where a change appears only on a later frame.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTestes : Teste
{
    [Fact]
    public void SairFechaEJogarCarregaACenaNomeada()
    {
        Carregar("Menu");
        bool saiu = false;
        // The handler is attached only around the click and removed at once, because
        // Application.quitting is static and would otherwise outlive this test.
        Action sair = () => saiu = true;
        Application.quitting += sair;
        Cenas.Clicar("Sair");
        Application.quitting -= sair;
        Assert.True(saiu);

        Cenas.Clicar("Jogar");
        // The scene switch is checked only after a step, just as Carregar steps after loading.
        Engine.Step();
        Assert.Equal("Fase1", SceneManager.GetActiveScene().name);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ConfiguracoesMostramUmPainelPorVez()
    {
        Carregar("Menu");
        var cm = UnityEngine.Object.FindObjectOfType<ConfigMenu>();
        bool[] Paineis() => new[] { cm.VideoP.activeSelf, cm.SoundP.activeSelf, cm.CredP.activeSelf };
        Assert.Equal(new[] { true, false, false }, Paineis());
        Cenas.Clicar("Som");
        Assert.Equal(new[] { false, true, false }, Paineis());
        Cenas.Clicar("Creditos");
        Assert.Equal(new[] { false, false, true }, Paineis());
        Cenas.Clicar("Video");
        Assert.Equal(new[] { true, false, false }, Paineis());
    }

    [Fact]
    public void ResolucoesEmTelaCheia()
    {
        Carregar("Menu");
        Cenas.Clicar("800x600");
        // Only this first click checks fullScreen. The base constructor starts windowed, so true
        // shows that the button turned fullscreen on.
        Assert.Equal((800, 600, true), (Screen.width, Screen.height, Screen.fullScreen));
        Cenas.Clicar("1280x720");
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        Cenas.Clicar("1920x1080");
        Assert.Equal((1920, 1080), (Screen.width, Screen.height));
    }

    [Fact]
    public void ComoJogarPassaAsPaginasSemSairDosLimites()
    {
        Carregar("Menu");
        var h = UnityEngine.Object.FindObjectOfType<HowToPlay>();
        bool[] Paginas() => Array.ConvertAll(h.pg, p => p.activeSelf);
        Assert.Equal(new[] { true, false, false }, Paginas());
        Assert.False(h.ant.activeSelf);

        Cenas.Clicar("Proxima");
        Engine.Step();
        Assert.Equal(new[] { false, true, false }, Paginas());
        Assert.True(h.ant.activeSelf && h.prox.activeSelf);

        Cenas.Clicar("Proxima");
        Engine.Step();
        Assert.False(h.prox.activeSelf);
        // Calling PgProx on the last of three pages leaves i at 2, so the index stops at the end.
        h.PgProx();
        Assert.Equal(2, h.i);

        Cenas.Clicar("Anterior");
        Engine.Step();
        Cenas.Clicar("Anterior");
        Engine.Step();
        // Likewise, PgAnte on the first page keeps i at 0.
        h.PgAnte();
        Assert.Equal(0, h.i);
        Assert.Equal(new[] { true, false, false }, Paginas());
        Assert.False(h.ant.activeSelf);

        // With only two pages, page 1 is the last one. This checks that the buttons follow the
        // length of pg rather than a fixed count.
        h.pg = new[] { h.pg[0], h.pg[1] };
        Cenas.Clicar("Proxima");
        Engine.Step();
        Assert.True(h.ant.activeSelf);
        Cenas.Clicar("Anterior");
        Engine.Step();
        Assert.True(h.prox.activeSelf);
    }
}
