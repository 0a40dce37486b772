/*
 * xUnit tests of the player: walking and its diagonal slowdown, standing still under pause or
 * dialogue, mouse aim and the cursor, and circular weapon switching. They also cover the Mauser
 * and Bacamarte clips and reserves, bullet lifetime and collisions, pickups, damage and death, the
 * medkit cap, and the cut attack with Tec and Tecado. Most load Fase1 and drive it through Input
 * and timed Engine runs, while the bullet and Tecado tests build their own objects. Tests that
 * count bullets first call SemAliado, because the allied gunner fires a Mauser round as soon as
 * the level loads.
 */
using UnityEngine;
using Xunit;

public class JogadorTestes : Teste
{
    /// <summary>
    /// Turns the ally off so it fires no more after this point. A bullet it fired at load may still
    /// be counted.
    /// </summary>
    static ArmaAliado SemAliado()
    {
        var aa = Object.FindObjectOfType<ArmaAliado>();
        aa.enabled = false;
        return aa;
    }

    [Fact]
    public void AndaViraCorreEReduzADiagonal()
    {
        Carregar("Fase1");
        Transform p = Cenas.player.transform;
        // At speed 5 for one second the player ends near x = -5, facing left, with the run flag
        // on.
        Input.SetAxis("Horizontal", -1);
        Engine.Run(1);
        Assert.InRange(p.position.x, -5f, -4.8f);
        Assert.True((p.rotation * Vector3.right).x < -0.99f);
        Assert.True(Cenas.player.anim.GetBool("corre"));

        float x = p.position.x;
        Input.SetAxis("Vertical", 1);
        Engine.Run(1);
        // The expected shift is sixty frames of 1/60 s. The first frame is still at full speed 5
        // and the other 59 are at the diagonal speed 5 × 10 / 14 ≈ 3.57, about 3.60 units in all,
        // compared to two decimals.
        Assert.Equal(-(5f / 60 + 59f / 60 * 5 * 10 / 14), p.position.x - x, 2);
        Assert.Equal(1f, Cenas.player.anim.GetFloat("Blend"));

        // With both axes back at 0, a single frame clears the run flag.
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Engine.Step();
        Assert.False(Cenas.player.anim.GetBool("corre"));
    }

    [Fact]
    public void ParadoEmPausaOuDialogo()
    {
        Carregar("Fase1");
        // Input asks to move right for a second, half of it under pause and half under dialogue,
        // and the player must stay at x = 0.
        Input.SetAxis("Horizontal", 1);
        PauseResume.gameIsPaused = true;
        Engine.Run(0.5f);
        PauseResume.gameIsPaused = false;
        Dialog.isDialog = true;
        Engine.Run(0.5f);
        Assert.Equal(0f, Cenas.player.transform.position.x);
    }

    [Fact]
    public void MiraSegueOMouseEOCursorSoApareceEmPausa()
    {
        Carregar("Fase1");
        // The aim point follows the mouse on the frame it moves. x is rounded to three places
        // before comparing, while y and z are compared exactly.
        Input.mousePosition = new Vector3(1440, 810, 0);
        Engine.Step();
        Vector3 mira = Object.FindObjectOfType<MouseAim>().transform.position;
        Assert.Equal((4.444f, 2.5f, -9.7f), ((float)System.Math.Round(mira.x, 3), mira.y, mira.z));
        Assert.False(Cursor.visible);

        // Pausing shows the cursor, checked two frames after the press.
        Input.Press("Pause");
        Quadros(2);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void TrocaDeArmaCircularComIcone()
    {
        Carregar("Fase1");
        var armas = Object.FindObjectOfType<WeapoSwitching>().armas;
        // Ativa holds the given axis for one frame and releases it for another. It then checks the
        // selected index, that only weapon n of the three is active, and that its HUD icon shows.
        void Ativa(int n, GameObject icone, string eixo = "Mouse ScrollWheel", float valor = 0)
        {
            Input.SetAxis(eixo, valor);
            Engine.Step();
            Input.SetAxis(eixo, 0);
            Engine.Step();
            Assert.Equal(n, WeapoSwitching.selectedWeapon);
            for (int i = 0; i < 3; i++) Assert.Equal(i == n, armas[i].gameObject.activeSelf);
            Assert.True(icone.activeSelf);
        }
        // Switch goes from the Mauser (0) to the Bacamarte (2). Scrolling up then wraps 2 to 0 and
        // 0 to 1, and scrolling down goes from 1 back to 0.
        Ativa(0, Cenas.hud.Mauser);
        Input.Press("Switch");
        Ativa(2, Cenas.hud.Bacamarte);
        Ativa(0, Cenas.hud.Mauser, valor: 1);
        Ativa(1, Cenas.hud.Colt, valor: 1);
        Ativa(0, Cenas.hud.Mauser, valor: -1);
    }

    [Fact]
    public void MauserAtiraERecarregaDaReservaDoJogador()
    {
        Carregar("Fase1");
        // Half a second after loading, one press of Fire1 adds one Mauser bullet within three
        // frames. The HUD then shows 5 in the clip and 50 in reserve.
        SemAliado();
        Engine.Run(0.5f);
        int balas = Contar("BalaMauser(Clone)");
        Input.Press("Fire1");
        Quadros(3);
        Assert.Equal(balas + 1, Contar("BalaMauser(Clone)"));
        Assert.Equal(("5", "50"), (Cenas.hud.nBalasUIPente.text, Cenas.hud.nBalasUI.text));

        // Reload moves a single round from the reserve, 50 to 49, refilling the clip to 6 within
        // 1.1 s.
        Input.Press("Reload");
        Engine.Run(1.1f);
        Assert.Equal(49u, Player.ValorBlTotalM);
        Assert.Equal(("6", "49"), (Cenas.hud.nBalasUIPente.text, Cenas.hud.nBalasUI.text));
    }

    [Fact]
    public void MauserRespeitaPenteVazioRecargaSemDisparoEPausa()
    {
        Carregar("Fase1");
        SemAliado();
        Arma m = Object.FindObjectOfType<WeapoSwitching>().armas[0];
        // Reloading a full clip of 6 leaves it at 6 with canReload true.
        Input.Press("Reload");
        Engine.Run(0.5f);
        Assert.True(m.canReload);
        Assert.Equal(6u, m.ValorBalas);

        // Neither a Fire1 under pause nor one with an empty clip fires. The one Mauser bullet
        // counted is the ally's from load, and the empty clip leaves canFire false.
        PauseResume.gameIsPaused = true;
        Input.Press("Fire1");
        Engine.Step();
        PauseResume.gameIsPaused = false;
        m.ValorBalas = 0;
        Input.Press("Fire1");
        Engine.Step();
        Assert.Equal(1, Contar("BalaMauser(Clone)"));
        Assert.False(m.canFire);
    }

    [Fact]
    public void BacamarteAtiraSeteBalasERecarregaUmCartucho()
    {
        Carregar("Fase1");
        SemAliado();
        // After switching to the Bacamarte and waiting 1.1 s, one shot spawns seven BalaColt
        // clones and empties its one-round clip. The muzzle flash is gone three frames later.
        Input.Press("Switch");
        Engine.Run(1.1f);
        Input.Press("Fire1");
        Engine.Step();
        var bac = Object.FindObjectOfType<Bacamarte>();
        Assert.Equal(7, Contar("BalaColt(Clone)"));
        Assert.True(bac.MuzzleFlash.activeSelf);
        Quadros(3);
        Assert.False(bac.MuzzleFlash.activeSelf);
        Assert.Equal("0", Cenas.hud.nBalasUIPente.text);

        // Half a second into the reload the slider is visible near 0.5. 1.1 s later one cartridge
        // has moved over, leaving 29 in reserve, the clip shows 1 and the slider hides.
        Input.Press("Reload");
        Engine.Run(0.5f);
        Assert.True(bac.reload.gameObject.activeSelf);
        Assert.InRange(bac.reload.value, 0.45f, 0.55f);
        Engine.Run(1.1f);
        Assert.Equal(29u, Player.ValorBlTotalB);
        Assert.Equal("1", Cenas.hud.nBalasUIPente.text);
        Assert.False(bac.reload.gameObject.activeSelf);
    }

    [Fact]
    public void BalaAtravessaOutrasBalasESomeAoBaterOuNoTempo()
    {
        // The template is inactive, and its clones come out active, one at the origin facing +x
        // and one at (0, 1) turned 90° about z to face +y. tBala is set to 1 on the template.
        GameObject molde = Obj("Bala", 0, 0, "MauserB");
        Caixa(molde).size = new Vector2(0.2f, 0.2f);
        molde.AddComponent<Bullet>().tBala = 1f;
        molde.SetActive(false);
        Caixa(Obj("OutraBala", 2, 0, "ColtB"));
        Caixa(Obj("Parede", 5, 0));

        GameObject bala = Object.Instantiate(molde, Vector3.zero, Quaternion.identity);
        GameObject paraCima = Object.Instantiate(molde, new Vector3(0, 1, 0), Quaternion.Euler(0, 0, 90));
        // The rightward clone passes the ColtB box at x = 2 and is still alive at 0.3 s, then is
        // gone by 0.5 s after meeting the wall at x = 5. The upward one meets nothing, is past y =
        // 5 at 0.5 s and is gone by 1.05 s, in line with tBala = 1.
        Engine.Run(0.3f);
        Assert.True(bala.activeInHierarchy);
        Engine.Run(0.2f);
        Assert.False(bala.activeInHierarchy);
        Assert.True(paraCima.activeInHierarchy && paraCima.transform.position.y > 5);
        Engine.Run(0.55f);
        Assert.False(paraCima.activeInHierarchy);
    }

    [Fact]
    public void ColetaLevaTiroMorreEMostraATelaDeMorte()
    {
        Carregar("Fase1");
        Player p = Cenas.player;
        // A pickup lies at (3, 0) and is taken within one frame. The Mauser reserve goes from the
        // 50 shown after loading in the Mauser test to 68, 18 more.
        p.transform.position = new Vector3(3, 0, 0);
        Engine.Step();
        Assert.Equal(68u, Player.ValorBlTotalM);
        Assert.Equal(0, Contar("Municao"));

        // A player bullet hurts the player too, 100 to 81 as for enemies, and the health slider
        // follows.
        GameObject bala = Object.FindObjectOfType<WeapoSwitching>().armas[0].PfBullet;
        Object.Instantiate(bala, p.transform.position, Quaternion.identity);
        Engine.Step();
        Assert.Equal(81, p.vida);
        Assert.Equal(81f, p.healthSlider.value);

        // At zero health the death animation starts and the weapon hides at once. 1.1 s later the
        // player object is off, the death screen replaces the HUD, the game is paused, and the
        // Menu button leads to the Menu scene.
        p.vida = 0;
        Engine.Step();
        Assert.True(p.anim.GetBool("morte"));
        Assert.False(p.Weapon.activeSelf);
        Engine.Run(1.1f);
        Assert.False(p.gameObject.activeSelf);
        Assert.True(p.DScreen.activeSelf);
        Assert.False(Cenas.hud.gameObject.activeSelf);
        Assert.True(PauseResume.gameIsPaused);
        Cenas.Clicar("Menu");
        Engine.Step();
        Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void KitMedicoNaoPassaDeCem()
    {
        Carregar("Fase1");
        // Standing on the medkit at (-2, -2) takes health from 90 only up to 100.
        Cenas.player.vida = 90;
        Cenas.player.transform.position = new Vector3(-2, -2, 0);
        Engine.Step();
        Assert.Equal(100, Cenas.player.vida);
    }

    [Fact]
    public void CorteTrocaAArmaPelaTecEVolta()
    {
        Carregar("Fase1");
        Player p = Cenas.player;
        // Cut swaps the weapon for Tec and sets canFire on the Cut animator. Half a second later
        // everything is back, and under pause Cut does nothing.
        Input.Press("Cut");
        Engine.Step();
        Assert.True(p.Tec.activeSelf);
        Assert.False(p.Weapon.activeSelf);
        Assert.True(p.Cut.GetBool("canFire"));
        Engine.Run(0.5f);
        Assert.False(p.Tec.activeSelf);
        Assert.True(p.Weapon.activeSelf);
        Assert.False(p.Cut.GetBool("canFire"));

        PauseResume.gameIsPaused = true;
        Input.Press("Cut");
        Engine.Step();
        Assert.False(p.Tec.activeSelf);
    }

    [Fact]
    public void TecadoAtacaComIntervalo()
    {
        GameObject g = Obj("Tec");
        var corpo = g.AddComponent<Rigidbody2D>();
        var anim = g.AddComponent<Animator>();
        var tec = g.AddComponent<Tecado>();
        // Holding Fire1 with canFire set starts the attack at once, raising the animator flag and
        // making the body kinematic. A second later canFire is off, and 1.1 s after release both
        // are back at rest and canFire returns.
        tec.canFire = true;
        Input.Press("Fire1");
        Engine.Step();
        Assert.True(anim.GetBool("canFire") && corpo.isKinematic);
        Engine.Run(1f);
        Assert.False(tec.canFire);
        Input.Release("Fire1");
        Engine.Run(1.1f);
        Assert.True(tec.canFire);
        Assert.False(anim.GetBool("canFire") || corpo.isKinematic);
    }
}
