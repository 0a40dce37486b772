/*
 * xUnit tests that drive the level scripts over simulated time. Each test either loads the Fase1
 * scene with Carregar or builds its own objects with Obj and Caixa. It then advances time with
 * Engine.Step, Engine.Run or Quadros and checks enemies, the allied gunner, objectives, dialogues,
 * pause, triggers, off-screen pointers and sprite order. Input comes through Input.Press and UI
 * clicks through Cenas.Clicar, and the static flags AgentScript1.isFired, Dialog.isDialog and
 * PauseResume.gameIsPaused are set or read directly between steps. Hits are dealt by cloning the
 * bullet prefab of the player's first weapon onto a target instead of aiming and firing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FaseTestes : Teste
{
    /// <summary>
    /// Clones of this prefab count as player bullets, so the tests place them on a target to deal
    /// one hit without aiming or firing.
    /// </summary>
    static GameObject BalaDoJogador() => Object.FindObjectOfType<WeapoSwitching>().armas[0].PfBullet;

    [Fact]
    public void InimigoAndaMorreComTirosESaiDaLista()
    {
        Carregar("Fase1");
        var inim = Um<AgentScript1>("Inimigo2");
        Engine.Run(1);
        // Only one decimal is compared, because xUnit rounds both values to that precision, so
        // small per-frame differences in the walk don't fail the check.
        Assert.Equal(11.5f, inim.transform.position.x, 1);

        // Each clone gets one step so its hit lands before the next. At 19 damage a hit, as the
        // next test measures, five hits leave 5 of 100 health and the sixth is the first to take
        // it below zero.
        for (int i = 0; i < 6; i++)
        {
            Object.Instantiate(BalaDoJogador(), inim.transform.position, Quaternion.identity);
            Engine.Step();
        }
        Assert.True(inim.death);
        Assert.True(inim.anim.GetBool("morte"));
        // Just over a second is allowed for the death to finish. By then the enemy is inactive and
        // gone from listEnim, and the objective counts the one enemy left of the two.
        Engine.Run(1.1f);
        Assert.False(inim.gameObject.activeInHierarchy);
        Assert.Single(Object.FindObjectOfType<GameLevel>().listEnim);
        Assert.Equal("Mate 1 inimigos", Cenas.hud.objetivo.text);
        // Setting vida to zero directly kills without a bullet, and after the same delay the count
        // reaches zero.
        Um<AgentScript1>("Inimigo1").vida = 0;
        Engine.Run(1.1f);
        Assert.Equal("Mate 0 inimigos", Cenas.hud.objetivo.text);
    }

    [Fact]
    public void SoBalasDoJogadorFeremEOCoronelMarcaIsFired()
    {
        Carregar("Fase1");
        var inim = Um<AgentScript1>("Inimigo2");
        // A box that is not a player bullet sits right on the enemy for a frame and leaves vida at
        // 100.
        Caixa(Obj("Pedra", inim.transform.position.x, 0));
        Engine.Step();
        Assert.Equal(100, inim.vida);
        Object.Instantiate(BalaDoJogador(), inim.transform.position, Quaternion.identity);
        Engine.Step();
        // One player bullet costs 19 health, and against an ordinary enemy it leaves isFired
        // false.
        Assert.Equal(81, inim.vida);
        Assert.False(AgentScript1.isFired);

        // The same hit on an object tagged Coronel sets the static isFired, which the DeadLine and
        // Fase02/Fase03 tests also set and check.
        inim.tag = "Coronel";
        Object.Instantiate(BalaDoJogador(), inim.transform.position, Quaternion.identity);
        Engine.Step();
        Assert.True(AgentScript1.isFired);
    }

    [Fact]
    public void AliadoAtiraNoInimigoMaisProximoComSom()
    {
        Carregar("Fase1");
        var aa = Object.FindObjectOfType<ArmaAliado>();
        var som = aa.GetComponent<AudioSource>();
        // Right after loading, the ally has already aimed at Inimigo1, fired one round (five
        // left), spawned one Mauser bullet, shown its muzzle flash and played MauserT. Within 0.4
        // s the flash is off and MauserF has played.
        Assert.Equal(Um<AgentScript1>("Inimigo1").transform, aa.inim);
        Assert.Equal(5u, aa.ValorBalas);
        Assert.Equal(1, Contar("BalaMauser(Clone)"));
        Assert.True(aa.MuzzleFlash.activeSelf);
        Assert.Equal("MauserT", som.lastPlayed.name);
        Engine.Run(0.4f);
        Assert.False(aa.MuzzleFlash.activeSelf);
        Assert.Equal("MauserF", som.lastPlayed.name);

        // With Inimigo2 dead the ally is still alive two frames later, and within 2.8 s one more
        // shot leaves four rounds.
        Um<AgentScript1>("Inimigo2").vida = 0;
        Quadros(2);
        Assert.False(aa.death);
        Engine.Run(2.8f);
        Assert.Equal(4u, aa.ValorBalas);

        // A fresh load makes a new ArmaAliado, so the reference is fetched again. Killing its
        // first target makes it switch to Inimigo2 and fire a second shot within 3.2 s.
        Carregar("Fase1");
        aa = Object.FindObjectOfType<ArmaAliado>();
        Um<AgentScript1>("Inimigo1").vida = 0;
        Engine.Run(3.2f);
        Assert.Equal(Um<AgentScript1>("Inimigo2").transform, aa.inim);
        Assert.Equal(4u, aa.ValorBalas);
    }

    [Fact]
    public void AliadoSemLinhaDeTiroNaoAtiraERecarregaSozinho()
    {
        Carregar("Fase1");
        var aa = Object.FindObjectOfType<ArmaAliado>();
        // A wall at (0, 2) blocks the ally's line of fire. Even with canFire forced on, canRay
        // goes false and no round is spent.
        GameObject parede = Obj("Parede", 0, 2);
        Caixa(parede);
        aa.canFire = true;
        Engine.Step();
        Assert.False(aa.canRay);
        Assert.Equal(5u, aa.ValorBalas);

        // Once the wall is destroyed, a box on layer 8 in the same place does not block the shot,
        // so within a second one round is spent.
        Object.Destroy(parede);
        Caixa(Obj("Fumaca", 0, 2)).gameObject.layer = 8;
        Engine.Run(1f);
        Assert.Equal(4u, aa.ValorBalas);
        // An empty clip starts a reload within one frame, shown by canReload going false. 2.1 s
        // later the reload is done, and the range accepts the clip either full or one round down.
        aa.ValorBalas = 0;
        Engine.Step();
        Assert.False(aa.canReload);
        Engine.Run(2.1f);
        Assert.True(aa.canReload);
        Assert.InRange(aa.ValorBalas, 5u, 6u);
    }

    [Fact]
    public void ObjetivoDaFase1ChegaAZeroEMostraODialogoUmaVez()
    {
        Carregar("Fase1");
        var fase = Object.FindObjectOfType<Fase1>();
        // One frame is enough for the objective to count both enemies while the dialogue stays
        // hidden.
        Engine.Step();
        Assert.Equal("Mate 2 inimigos", Cenas.hud.objetivo.text);
        Assert.False(fase.Dialog.activeSelf);

        // Clearing listEnim stands for killing every enemy. Two frames later the count reads zero,
        // the next goal is shown and the dialogue opens.
        Object.FindObjectOfType<GameLevel>().listEnim.Clear();
        Quadros(2);
        Assert.Equal("Mate 0 inimigos", Cenas.hud.objetivo.text);
        Assert.Equal("Vá para o ponto final da fase", fase.obje.text);
        Assert.True(fase.Dialog.activeSelf);
        // Once closed, the dialogue stays closed on the next frame, so it is shown only once.
        fase.Dialog.SetActive(false);
        Engine.Step();
        Assert.False(fase.Dialog.activeSelf);
    }

    [Fact]
    public void Fase02EFase03ContamOsInimigos()
    {
        // Built by hand with a single enemy, so Fase02 reports one remaining. Fase03 gets a box
        // the player is later placed on, and its text stays empty until then.
        var level = Obj("GameLevel").AddComponent<GameLevel>();
        GameObject inimigo = Obj("Inimigo", 5, 5, "inim");
        var a = inimigo.AddComponent<AgentScript1>();
        a.target = inimigo.transform;
        var f2 = Obj("Fase02").AddComponent<Fase02>();
        f2.Dialog = Obj("Dialogo2");
        f2.Obje = Obj("Texto2").AddComponent<Text>();
        GameObject g3 = Obj("Fase03");
        Caixa(g3, true);
        var f3 = g3.AddComponent<Fase03>();
        f3.Dialog = Obj("Dialogo3");
        f3.Obje = Obj("Texto3").AddComponent<Text>();
        // isFired is set beforehand and is false after one frame, so something in this scene
        // clears it within that frame.
        AgentScript1.isFired = true;
        Engine.Step();
        Assert.False(AgentScript1.isFired);
        Assert.Equal("Derrote as esquadras contra canudos, restam 1 inimigos", f2.Obje.text);
        Assert.Equal("", f3.Obje.text);

        // Adding a player box at the origin and emptying the enemy list has three effects. Fase02
        // switches to the final-point goal, Fase03 writes its own objective, and both dialogues
        // open.
        Caixa(Obj("Player", 0, 0, "player"));
        level.listEnim.Clear();
        Engine.Step();
        Assert.Equal("Vá para o ponto final da fase", f2.Obje.text);
        Assert.StartsWith("Derrote a incursão", f3.Obje.text);
        Assert.True(f2.Dialog.activeSelf && f3.Dialog.activeSelf);
    }

    [Fact]
    public void DialogoFinalDigitaCompletaAvancaEMostraAFaseCompleta()
    {
        Carregar("Fase1");
        var fase = Object.FindObjectOfType<Fase1>();
        var d = fase.Dialog.GetComponent<Dialog>();
        Object.FindObjectOfType<GameLevel>().listEnim.Clear();
        Engine.Step();
        // (8, 4) matches the final point the compass reports once no enemies remain, so standing
        // there starts the end dialogue. The HUD hides and the first line is typed a character at
        // a time: one after a frame, three after another 0.1 s.
        Cenas.player.transform.position = new Vector3(8, 4, 0);
        Engine.Step();
        Assert.True(Dialog.isDialog);
        Assert.False(Cenas.hud.gameObject.activeSelf);
        Assert.Equal("O", Cenas.fala.text);
        Engine.Run(0.1f);
        Assert.Equal("Os ", Cenas.fala.text);

        // The first Submit finishes the line being typed and the second starts the next line, S.
        // The third finishes that line, and the fourth ends the dialogue, shows the level-complete
        // panel and leaves the dialogue object inactive.
        Input.Press("Submit");
        Engine.Step();
        Assert.Equal(d.lines[0], Cenas.fala.text);
        Input.Press("Submit");
        Engine.Step();
        Assert.Equal("S", Cenas.fala.text);
        Input.Press("Submit");
        Engine.Step();
        Input.Press("Submit");
        Engine.Step();
        Assert.False(Dialog.isDialog);
        Assert.True(d.Complete.activeSelf);
        Assert.False(d.gameObject.activeInHierarchy);

        // A frame later the completion screen keeps the HUD hidden and pauses the game. Reiniciar
        // then reloads Fase1 with the pause lifted.
        Engine.Step();
        Assert.False(Cenas.hud.gameObject.activeSelf);
        Assert.True(PauseResume.gameIsPaused);
        Cenas.Clicar("Reiniciar");
        Engine.Step();
        Assert.Equal(("Fase1", false), (SceneManager.GetActiveScene().name, PauseResume.gameIsPaused));
    }

    [Fact]
    public void FaseCompletaProximaCarregaACenaSeguinte()
    {
        Carregar("Fase1");
        // Activating the completion panel directly is enough for its Proxima button to work, and
        // it leads to the Menu scene.
        Object.FindObjectOfType<Fase1>().Dialog.GetComponent<Dialog>().Complete.SetActive(true);
        Engine.Step();
        Cenas.Clicar("Proxima");
        Engine.Step();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DialogoComObjetivoEProximoDialogo()
    {
        // A one-line dialogue with nextDial set. Oi has two letters, fewer than the three the
        // Fase1 dialogue had typed by 0.1 s, so the single Submit ends the dialogue rather than
        // completing the line.
        GameObject g = Obj("Dialogo", 0, 0, "ObjDial");
        Caixa(g, true);
        var d = g.AddComponent<Dialog>();
        d.textComponent = Obj("Fala").AddComponent<TextMeshProUGUI>();
        d.lines = new[] { "Oi" };
        d.Dialogo = Obj("Painel"); d.HUD = Obj("HUD"); d.Complete = Obj("Completa");
        d.icon = Obj("Icone"); d.nome = Obj("Nome");
        d.proxDial = Obj("Proximo");
        d.proxDial.SetActive(false);
        d.nextDial = true;
        d.Obje = Obj("Objetivo").AddComponent<Text>();
        d.Obje.gameObject.SetActive(false);
        Caixa(Obj("Player", 0, 0, "player"));
        Engine.Run(0.1f);
        Input.Press("Submit");
        Engine.Step();
        // Ending it shows the objective text and the next dialogue but not the level-complete
        // panel, since another dialogue follows.
        Assert.True(d.Obje.gameObject.activeSelf);
        Assert.Equal("Vá até o ataque a canudos à direita", d.Obje.text);
        Assert.True(d.proxDial.activeSelf);
        Assert.False(d.Complete.activeSelf);
    }

    [Fact]
    public void PausaCongelaETrocaOHudPeloMenu()
    {
        Carregar("Fase1");
        var pr = Object.FindObjectOfType<PauseResume>();
        // Pause sets timeScale to 0, mutes the AudioListener and swaps the HUD for the pause menu.
        // Time.time then stays put across half a second of Run.
        Input.Press("Pause");
        Engine.Step();
        Assert.True(PauseResume.gameIsPaused && AudioListener.pause);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(pr.HUD.activeSelf);
        Assert.True(pr.PauseMenu.activeSelf);
        float t = Time.time;
        Engine.Run(0.5f);
        Assert.Equal(t, Time.time);

        // The Resume click takes effect at once, with no frame stepped. It restores time and
        // sound, shows the HUD and hides the pause menu.
        Cenas.Clicar("Resume");
        Assert.False(PauseResume.gameIsPaused || AudioListener.pause);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(pr.HUD.activeSelf);
        Assert.False(pr.PauseMenu.activeSelf);

        // Sair on the pause menu leads to the Menu scene.
        Input.Press("Pause");
        Engine.Step();
        Cenas.Clicar("Sair");
        Engine.Step();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GatilhoAtivaOGrupoUmaVez()
    {
        GameObject grupo = Obj("Grupo");
        grupo.SetActive(false);
        GameObject gatilho = Obj("Gatilho");
        Caixa(gatilho, true);
        gatilho.AddComponent<InimTrig>().inim = grupo;
        // The player box starts at x = 5, apart from the trigger at the origin. Moved onto it, the
        // player turns the group on, and the trigger object is no longer active, so it cannot fire
        // twice.
        GameObject p = Obj("Player", 5, 0, "player");
        Caixa(p);
        Engine.Step();
        Assert.False(grupo.activeSelf);
        p.transform.position = Vector3.zero;
        Engine.Step();
        Assert.True(grupo.activeSelf);
        Assert.False(gatilho.activeInHierarchy);
    }

    [Fact]
    public void LinhaFinalDestroiInimigosEMostraODialogoQuandoAtiram()
    {
        Carregar("Fase1");
        var dl = Object.FindObjectOfType<DeadLine>();
        var inim = Um<AgentScript1>("Inimigo1");
        // At (-14, 2) the enemy reaches the DeadLine and is gone within a frame, and listInim
        // keeps the other one. The dialogue waits until isFired is true.
        inim.transform.position = new Vector3(-14, 2, 0);
        Engine.Step();
        Assert.False(inim.gameObject.activeInHierarchy);
        Assert.Single(dl.listInim);
        Assert.False(dl.Dial.activeSelf);

        AgentScript1.isFired = true;
        Engine.Step();
        Assert.True(dl.Dial.activeSelf);
        // Closed once, the dialogue does not reopen on the next frame.
        dl.Dial.SetActive(false);
        Engine.Step();
        Assert.False(dl.Dial.activeSelf);
    }

    [Fact]
    public void AreaSocialEscondeHudEArma()
    {
        // The area and the player box overlap at the origin. Two frames in, HUD and weapon are
        // hidden and canTrig is true; moving the player to x = 5 brings them back and clears
        // canTrig.
        GameObject area = Obj("Area");
        Caixa(area, true);
        var sa = area.AddComponent<SocialArea>();
        sa.Hud = Obj("HUD");
        sa.weapon = Obj("Arma");
        GameObject p = Obj("Player", 0, 0, "player");
        Caixa(p);
        Quadros(2);
        Assert.False(sa.Hud.activeSelf || sa.weapon.activeSelf);
        Assert.True(sa.canTrig);
        p.transform.position = new Vector3(5, 0, 0);
        Engine.Step();
        Assert.True(sa.Hud.activeSelf && sa.weapon.activeSelf);
        Assert.False(sa.canTrig);
    }

    [Fact]
    public void PonteiroForaDaTelaMarcaABorda()
    {
        // The camera sits at the origin and the Npc at x = 20, off screen, so the indicator shows.
        // 8.5 is half a unit past the centre of the Borda box at x = 8, on the side facing the
        // Npc. A layerMask of -1 has every bit set, so every layer counts.
        Obj("Camera", 0, 0, "MainCamera").AddComponent<Camera>();
        GameObject npc = Obj("Npc", 20, 0);
        npc.AddComponent<SpriteRenderer>();
        var ptr = npc.AddComponent<Pointer>();
        ptr.Indicator = Obj("Indicador");
        ptr.Indicator.SetActive(false);
        ptr.Target = Obj("Alvo");
        ptr.layerMask = -1;
        Caixa(Obj("Borda", 8, 0));
        Engine.Step();
        Assert.True(ptr.Indicator.activeSelf);
        Assert.Equal(8.5f, ptr.Indicator.transform.position.x, 3);

        // At x = 2 the Npc is on screen and the indicator hides again.
        npc.transform.position = new Vector3(2, 0, 0);
        Engine.Step();
        Assert.False(ptr.Indicator.activeSelf);
    }

    [Fact]
    public void SetaSegueOInimigoVivoMaisProximoEBussolaMostraADistancia()
    {
        Carregar("Fase1");
        var ind = Object.FindObjectOfType<Indicador>();
        var busola = Object.FindObjectOfType<Busola>();
        Quadros(2);
        Assert.Equal(8f, ind.transform.position.x);
        Assert.Equal(2f, ind.transform.position.y, 1);
        Assert.Equal("(10, 2)M", busola.Metros.text);

        // Moving Inimigo2 to (3, 0) makes it the nearest enemy. While its death flag is set the
        // arrow hides; once cleared, it becomes Indicador.inimigo and the compass text shows (3,
        // 0)M.
        var perto = Um<AgentScript1>("Inimigo2");
        perto.transform.position = new Vector3(3, 0, 0);
        perto.death = true;
        Quadros(2);
        Assert.False(ind.seta.activeSelf);
        perto.death = false;
        Quadros(2);
        Assert.True(ind.seta.activeSelf);
        Assert.Equal(perto.transform, Indicador.inimigo);
        Assert.Equal("(3, 0)M", busola.Metros.text);
        // The arrow's up, rotated into the world, must point at the target in the xy plane, and
        // the compass's up must point along +x, both within three decimals.
        Vector3 paraOAlvo = ((Vector2)(perto.transform.position - ind.seta.transform.position)).normalized;
        Assert.Equal(0f, (ind.seta.transform.rotation * Vector3.up - paraOAlvo).magnitude, 3);
        Assert.Equal(0f, (busola.Bussola.transform.rotation * Vector3.up - Vector3.right).magnitude, 3);

        // Once Inimigo2 really dies, the target moves to Inimigo1 within 1.2 s and the arrow stays
        // visible.
        perto.vida = 0;
        Engine.Run(1.2f);
        Assert.Equal(Um<AgentScript1>("Inimigo1").transform, Indicador.inimigo);
        Assert.True(ind.seta.activeSelf);

        // With no enemies left, the target becomes ind.fim and the compass shows (8, 4)M, the
        // point the end-dialogue test walks the player to.
        Object.FindObjectOfType<GameLevel>().listEnim.Clear();
        Quadros(2);
        Assert.Equal(ind.fim, Indicador.inimigo);
        Assert.Equal("(8, 4)M", busola.Metros.text);
    }

    [Fact]
    public void OrdemDeDesenhoPelaAltura()
    {
        // The expected orders equal the negated height truncated toward zero: 3.7 gives -3 and
        // -2.5 gives 2. After both move to y = 5.5, B becomes -5 while A keeps -3, so the test
        // expects OrderByStart to set the order once and OrderByY to follow the height.
        GameObject a = Obj("A", 0, 3.7f), b = Obj("B", 0, -2.5f);
        var sa = a.AddComponent<SpriteRenderer>();
        var sb = b.AddComponent<SpriteRenderer>();
        a.AddComponent<OrderByStart>();
        b.AddComponent<OrderByY>();
        Engine.Step();
        Assert.Equal((-3, 2), (sa.sortingOrder, sb.sortingOrder));
        a.transform.position = b.transform.position = new Vector3(0, 5.5f, 0);
        Engine.Step();
        Assert.Equal((-3, -5), (sa.sortingOrder, sb.sortingOrder));
    }
}
