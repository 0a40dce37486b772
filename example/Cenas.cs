/*
 * Builds the two scenes in code and hands their builders to SceneManager, which runs one when that
 * scene loads. Small helpers make a GameObject at a world position with an optional parent and
 * tag, an inactive one, a Button with an optional click listener, a Text and a box collider. The
 * builders chain these helpers to fill each component's public fields, so references between
 * objects are in place before any Start runs. Fase also keeps the player, HUD and dialogue text in
 * static fields for the host to read. Clicar stands in for a mouse click by invoking a Button's
 * listeners.
 */
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built in code as the editor would hold them, with each public handler wired to
/// its Button as the inspector would.
/// </summary>
public static class Cenas
{
    /// <summary>
    /// Set each time Fase builds and never cleared, so after a return to the menu they still point
    /// at the removed level objects; read them only while Fase1 is active.
    /// </summary>
    public static Player player;
    public static UI hud;
    public static TextMeshProUGUI fala;

    public static void Registrar()
    {
        // The order of adding is the build order: Menu gets index 0 and Fase1 gets index 1.
        SceneManager.AddScene("Menu", Menu);
        SceneManager.AddScene("Fase1", Fase);
    }

    /// <summary>Clicks the Button on the active GameObject of that name.</summary>
    public static bool Clicar(string nome)
    {
        // The first Button whose GameObject has exactly this name is clicked, so where two share a
        // name, such as the two Reiniciar buttons of Fase, only one of them is reached. With no
        // match nothing is invoked and false comes back.
        Button b = Object.FindObjectsOfType<Button>().FirstOrDefault(x => x.gameObject.name == nome);
        b?.onClick.Invoke();
        return b != null;
    }

    /// <summary>
    /// SetParent comes before the position is set, and position is in world space, so x and y are
    /// world coordinates whatever the parent; a null parent leaves the object at the root.
    /// </summary>
    static GameObject Obj(string nome, GameObject pai = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var g = new GameObject(nome) { tag = tag };
        g.transform.SetParent(pai?.transform);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// Deactivated after creation, so components added to it later get no Start or Update from
    /// Engine until something activates it.
    /// </summary>
    static GameObject Inativo(string nome, GameObject pai = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject g = Obj(nome, pai, x, y, tag);
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Without a listener the Button does nothing on Clicar unless another component adds one to
    /// onClick.
    /// </summary>
    static Button Botao(string nome, GameObject pai, UnityAction clique = null)
    {
        var b = Obj(nome, pai).AddComponent<Button>();
        if (clique != null) b.onClick.AddListener(clique);
        return b;
    }

    static Text Texto(string nome, GameObject pai) => Obj(nome, pai).AddComponent<Text>();

    /// <summary>
    /// With gatilho set, an overlap raises trigger messages; otherwise two overlapping boxes raise
    /// OnCollisionEnter2D once.
    /// </summary>
    static BoxCollider2D Caixa(GameObject g, float largura, float altura, bool gatilho = false)
    {
        var c = g.AddComponent<BoxCollider2D>();
        c.size = new Vector2(largura, altura);
        c.isTrigger = gatilho;
        return c;
    }

    /// <summary>
    /// Builds three roots: the main menu, the settings screen with three tabs, their panels and
    /// three resolution buttons, and the three-page how-to-play pager. Only Jogar, Sair, Anterior
    /// and Proxima get listeners here.
    /// </summary>
    static void Menu()
    {
        var menu = Obj("Menu");
        var principal = menu.AddComponent<MainMenu>();
        principal.nomeDaCena = "Fase1";
        Botao("Jogar", menu, principal.ChangeS);
        Botao("Sair", menu, principal.Sair);

        var config = Obj("Configuracoes");
        var cm = config.AddComponent<ConfigMenu>();
        cm.Video = Botao("Video", config);
        cm.Sound = Botao("Som", config);
        cm.Cred = Botao("Creditos", config);
        cm.VideoP = Obj("PainelVideo", config);
        cm.SoundP = Obj("PainelSom", config);
        cm.CredP = Obj("PainelCreditos", config);
        var video = config.AddComponent<VideoConfig>();
        video.res1 = Botao("800x600", cm.VideoP);
        video.res2 = Botao("1280x720", cm.VideoP);
        video.res3 = Botao("1920x1080", cm.VideoP);

        var como = Obj("ComoJogar");
        var htp = como.AddComponent<HowToPlay>();
        // The pages are listed in order; the two arrow buttons call the pager's own handlers.
        htp.pg = new[] { Obj("Pagina1", como), Obj("Pagina2", como), Obj("Pagina3", como) };
        htp.ant = Botao("Anterior", como, htp.PgAnte).gameObject;
        htp.prox = Botao("Proxima", como, htp.PgProx).gameObject;
    }

    /// <summary>
    /// A template for Instantiate. It is inactive, so it neither moves nor collides itself, and it
    /// has a solid 0.2 box so a copy that reaches an enemy raises OnCollisionEnter2D. The tag names
    /// the gun, and AgentScript1 takes damage only from MauserB and ColtB.
    /// </summary>
    static GameObject Bala(string nome, string tag)
    {
        GameObject g = Inativo(nome, null, 0, 0, tag);
        var b = g.AddComponent<Bullet>();
        b.vBala = 15f;
        b.tBala = 2f;
        Caixa(g, 0.2f, 0.2f);
        return g;
    }

    /// <summary>
    /// One magazine gun on the weapon holder. The muzzle and its flash sit at world (1, 0), one
    /// unit right of the player at the origin. The reload bar goes under the HUD as Recarga plus
    /// the gun's name. The tag decides which reserve in Player the gun reads.
    /// </summary>
    static Arma NovaArma(string nome, string tag, GameObject suporte, GameObject bala, GameObject telaHud)
    {
        GameObject g = Obj(nome, suporte, 0, 0, tag);
        var a = g.AddComponent<Arma>();
        a.PfBullet = bala;
        a.spawnerBulletPos = Obj("Cano", g, 1f, 0);
        a.MuzzleFlash = Inativo("Clarao", g, 1f, 0);
        a.FramesToFlash = 3;
        // After each shot Arma waits until more than 0.25 s has built up before it can fire again.
        a.FireRate = 0.25f;
        a.timeReload = 1f;
        a.reload = Obj("Recarga" + nome, telaHud).AddComponent<Slider>();
        return a;
    }

    /// <summary>
    /// An enemy walking at 0.5 units a second toward alvo. Its solid 1 by 1 box takes bullet hits,
    /// and each hit removes 19 of the 100 health, so the sixth hit brings it to -14 and starts its
    /// death.
    /// </summary>
    static AgentScript1 Inimigo(string nome, float x, float y, Transform alvo)
    {
        GameObject g = Obj(nome, null, x, y, "inim");
        Caixa(g, 1, 1);
        var a = g.AddComponent<AgentScript1>();
        a.target = alvo;
        a.vel = 0.5f;
        a.anim = g.AddComponent<Animator>();
        return a;
    }

    static void Fase()
    {
        // Tagged MainCamera so that Camera.main finds it. At z -10 with the default orthographic
        // size of 5, it shows y from -5 to 5 and, at 1920 by 1080, x from about -8.9 to 8.9.
        Obj("Camera", null, 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        Obj("GameLevel").AddComponent<GameLevel>();

        // The HUD comes first because the guns, pause, dialogue and end screens all point at it or
        // its texts.
        GameObject telaHud = Obj("HUD", null, 0, 0, "Fase1");
        hud = telaHud.AddComponent<UI>();
        hud.nBalasUI = Texto("Reserva", telaHud);
        hud.nBalasUIPente = Texto("Pente", telaHud);
        hud.objetivo = Texto("Objetivo", telaHud);
        hud.Mauser = Obj("IconeMauser", telaHud);
        hud.Colt = Obj("IconeColt", telaHud);
        hud.Bacamarte = Obj("IconeBacamarte", telaHud);
        var vida = Obj("Vida", telaHud).AddComponent<Slider>();
        vida.maxValue = 100;

        // Two bullet templates: the Colt one is also loaded into the Bacamarte, and the Mauser one
        // into the ally's gun.
        GameObject balaMauser = Bala("BalaMauser", "MauserB"), balaColt = Bala("BalaColt", "ColtB");

        GameObject corpo = Obj("Player", null, 0, 0, "player");
        Caixa(corpo, 1, 1);
        player = corpo.AddComponent<Player>();
        // One Animator serves as both anim and Cut.
        player.anim = player.Cut = corpo.AddComponent<Animator>();
        player.healthSlider = vida;
        corpo.AddComponent<Movement>().vel = 5f;

        GameObject suporte = Obj("Armas", corpo);
        player.Weapon = suporte;
        // Guns enter armas in the order Mauser, Colt, Bacamarte.
        var troca = suporte.AddComponent<WeapoSwitching>();
        troca.armas.Add(NovaArma("Mauser", "MauserP", suporte, balaMauser, telaHud));
        troca.armas.Add(NovaArma("Colt", "ColtP", suporte, balaColt, telaHud));
        GameObject bacamarte = Obj("Bacamarte", suporte, 0, 0, "BacamarteP");
        var bac = bacamarte.AddComponent<Bacamarte>();
        bac.PfBullet = balaColt;
        // Seven muzzles at the same spot, turned by (i - 3) * 8 degrees: -24, -16, -8, 0, 8, 16
        // and 24. Together they make a 48-degree fan centred on +x and are assigned in that order
        // to spawnerBulletPos1 to 7.
        GameObject[] canos = Enumerable.Range(0, 7).Select(i => Obj("Cano" + i, bacamarte, 1f, 0)).ToArray();
        for (int i = 0; i < 7; i++) canos[i].transform.rotation = Quaternion.Euler(0, 0, (i - 3) * 8);
        bac.spawnerBulletPos1 = canos[0]; bac.spawnerBulletPos2 = canos[1]; bac.spawnerBulletPos3 = canos[2];
        bac.spawnerBulletPos4 = canos[3]; bac.spawnerBulletPos5 = canos[4]; bac.spawnerBulletPos6 = canos[5];
        bac.spawnerBulletPos7 = canos[6];
        bac.MuzzleFlash = Inativo("Clarao", bacamarte, 1f, 0);
        bac.FramesToFlash = 3;
        bac.FireRate = 1f;
        bac.timeReload = 1.5f;
        bac.reload = Obj("RecargaBacamarte", telaHud).AddComponent<Slider>();
        // A disabled Arma on the Bacamarte object, so Engine never calls its Start or Update and
        // the Bacamarte component does the shooting. This disabled Arma is what armas holds as the
        // third entry.
        var armaBac = bacamarte.AddComponent<Arma>();
        armaBac.enabled = false;
        troca.armas.Add(armaBac);

        // Tec starts inactive, as a child of the body 0.8 to its right.
        player.Tec = Inativo("Tec", corpo, 0.8f, 0);
        player.Tec.AddComponent<Tecado>();
        player.Tec.AddComponent<Rigidbody2D>();
        player.Tec.AddComponent<Animator>();

        Obj("Mira").AddComponent<MouseAim>();

        GameObject pausa = Obj("Pausa");
        var pr = pausa.AddComponent<PauseResume>();
        pr.HUD = telaHud;
        // The pause menu carries its own MainMenu with nomeDaCena set to Menu, and that instance's
        // ChangeS is what its Sair button calls.
        pr.PauseMenu = Obj("MenuPausa", pausa);
        var voltar = pr.PauseMenu.AddComponent<MainMenu>();
        voltar.nomeDaCena = "Menu";
        pr.Resume = Botao("Resume", pr.PauseMenu, pr.gameResume);
        pr.Sair = Botao("Sair", pr.PauseMenu, voltar.ChangeS);

        // The dialogue panel starts hidden; fala is its text, which the host prints while
        // Dialog.isDialog is set.
        GameObject dialogo = Inativo("Dialogo");
        fala = Obj("Fala", dialogo).AddComponent<TextMeshProUGUI>();

        // The completion and death screens start hidden and share the same HUD, pause and dialogue
        // objects; none of their buttons gets a listener here.
        GameObject completa = Inativo("Completa");
        var cf = completa.AddComponent<CompleteFase>();
        cf.nomeDaCena = "Menu";
        cf.Reset = Botao("Reiniciar", completa);
        cf.Next = Botao("Proxima", completa);
        cf.HUD = telaHud; cf.Pause = pausa; cf.Dialog = dialogo;

        GameObject morte = Inativo("Morte");
        var ds = morte.AddComponent<DeathScreen>();
        ds.nomeDaCena = "Menu";
        ds.Reset = Botao("Reiniciar", morte);
        ds.Next = Botao("Menu", morte);
        ds.HUD = telaHud; ds.Pause = pausa; ds.Dialog = dialogo;
        player.DScreen = morte;

        // The end-of-level trigger: hidden at (8, 4) with tag FinalDial, a 2 by 2 trigger box
        // holding a two-line Dialog. Fase1 gets it as its Dialog, and the indicator uses its
        // position as fim.
        GameObject fim = Inativo("FimDaFase", null, 8, 4, "FinalDial");
        Caixa(fim, 2, 2, true);
        var d = fim.AddComponent<Dialog>();
        d.textComponent = fala;
        d.lines = new[] { "Os soldados recuaram.", "Siga para a próxima fase." };
        d.textSpeed = 0.05f;
        d.Dialogo = dialogo; d.HUD = telaHud; d.Pause = pausa; d.Complete = completa;
        d.icon = Obj("Icone", dialogo);
        d.nome = Obj("Nome", dialogo);
        d.Obje = hud.objetivo;

        var fase = Obj("Fase1").AddComponent<Fase1>();
        // Fase1's obje is a separate Text from hud.objetivo; the host prints only hud.objetivo.
        fase.obje = Texto("ObjetivoFase", telaHud);
        fase.Dialog = fim;

        // The enemies' target: a 1 by 20 trigger box at x -14. At 0.5 units a second, Inimigo1 has
        // about 24.1 units to cover from (10, 2) and Inimigo2 has 26 from (12, 0), so they need
        // about 48 and 52 seconds.
        GameObject linha = Obj("LinhaFinal", null, -14, 0);
        Caixa(linha, 1, 20, true);
        var dl = linha.AddComponent<DeadLine>();
        dl.Dial = Inativo("DialogoLinha");
        // The first enemy is kept as the indicator's tempinim.
        AgentScript1 primeiro = Inimigo("Inimigo1", 10, 2, linha.transform);
        Inimigo("Inimigo2", 12, 0, linha.transform);

        GameObject aliado = Obj("Aliado", null, -4, 2);
        aliado.AddComponent<Aliado>();
        var aa = aliado.AddComponent<ArmaAliado>();
        aa.PfBullet = balaMauser;
        // Muzzle and flash are placed at world (-3, 2), one unit right of the ally.
        aa.spawnerBulletPos = Obj("Cano", aliado, -3, 2);
        aa.MuzzleFlash = Inativo("Clarao", aliado, -3, 2);
        aa.FramesToFlash = 3;
        aa.FireRate = 0.5f;
        aa.timeReload = 2f;
        // Bit 0 only, so the mask covers layer 0 alone.
        aa.layerMask = 1;
        aliado.AddComponent<AudioSource>();
        // MauserF and MauserT are non-public fields of ArmaAliado, so reflection fills them with
        // named clips. If a field is missing under that name, GetField returns null and SetValue
        // throws.
        foreach (string som in new[] { "MauserF", "MauserT" })
            typeof(ArmaAliado).GetField(som, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(aa, new AudioClip { name = som });

        var ind = Obj("Indicador").AddComponent<Indicador>();
        // The four corners form a 16 by 8 rectangle around the origin, inside the camera's view of
        // about 17.8 by 10. P11 sits on the end trigger at (8, 4).
        ind.p00 = Obj("P00", null, -8, -4).transform;
        ind.p01 = Obj("P01", null, -8, 4).transform;
        ind.p11 = Obj("P11", null, 8, 4).transform;
        ind.p10 = Obj("P10", null, 8, -4).transform;
        ind.player = corpo.transform;
        ind.tempinim = primeiro.transform;
        ind.fim = fim.transform;
        ind.seta = Obj("Seta", ind.gameObject);
        var busola = Obj("Busola").AddComponent<Busola>();
        busola.Bussola = Obj("Ponteiro", busola.gameObject).AddComponent<Image>();
        busola.Metros = Texto("Metros", busola.gameObject);

        // Pickups are 0.5 trigger boxes: ammo tagged MauserA at (3, 0) and a MedKit at (-2, -2).
        Caixa(Obj("Municao", null, 3, 0, "MauserA"), 0.5f, 0.5f, true);
        Caixa(Obj("Kit", null, -2, -2, "MedKit"), 0.5f, 0.5f, true);
    }
}
