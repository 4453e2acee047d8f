// The Unity engine's part for the game in src/: lays out the build's scenes as their objects would
// stand in the scene files, runs Unity's frame loop one typed line a frame, and prints a short state
// after each frame. README.md lists the words.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

// Builds the Motor, which lays out the menu scene, then runs one frame per console line and prints
// the state after it. Each frame the Motor calls Start, FixedUpdate, the player's physics
// messages, Update and the menu buttons in that order, and a scene asked for by LoadScene is laid
// out only after all of them. Scene objects, input and the quit flag are static engine state,
// shared by every Motor.
var motor = new Motor();
string linha;
// Checked before each read, so the loop ends right after the frame that set the quit flag, or at
// end of input.
while (!Application.quitRequested && (linha = Console.ReadLine()) != null)
{
    motor.Quadro(linha);
    Console.WriteLine(motor.Estado());
}

public class Motor
{
    /// <summary>
    /// The robot at index i gets tag R(i+1), which `entra` looks up; Estado lists the robots in
    /// this order.
    /// </summary>
    static readonly Type[] robos = { typeof(Robo1), typeof(Robo2), typeof(Robo3), typeof(Robo4) };
    /// <summary>
    /// Estado shows the first of these animator bools that is true.
    /// </summary>
    static readonly string[] pernas = { "Normal", "Ar", "Agua", "Fogo", "Terra" };

    public string Cena { get; private set; }
    readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
    /// <summary>
    /// Scripts that already got Start; cleared on each load.
    /// </summary>
    readonly HashSet<MonoBehaviour> iniciados = new HashSet<MonoBehaviour>();
    // The robot's trigger that the player stands in, or null.
    Collider2D area;

    public Motor()
    {
        // The flag is static, so it would otherwise keep an earlier Motor's quit.
        Application.quitRequested = false;
        Carregar("SampleScene");
    }

    void Carregar(string cena)
    {
        Cena = cena;
        // Cleared first because each new GameObject adds itself to this list; leftover objects
        // would still be found by FindObjectOfType.
        SceneManager.objects.Clear();
        // Otherwise this scene would be laid out again after the next frame.
        SceneManager.sceneToLoad = null;
        scripts.Clear();
        iniciados.Clear();
        area = null;
        Script(new GameObject("GameController"), typeof(GameController));
        // Every other scene holds only the GameController.
        if (cena != "SampleScene1")
            return;
        var jogador = new GameObject("Player");
        jogador.AddComponent<Rigidbody2D>();
        jogador.AddComponent<Animator>();
        ((Player)Script(jogador, typeof(Player))).Velocidade = 5;
        for (int i = 0; i < robos.Length; i++)
        {
            var objeto = new GameObject(robos[i].Name) { tag = "R" + (i + 1) };
            objeto.AddComponent<Collider2D>();
            // dynamic sets the same-named fields on each robot type in one loop.
            dynamic robo = Script(objeto, robos[i]);
            robo.Balao = new GameObject("Balao");
            // Three markers per kind, one per slot, all hidden at first.
            robo.Feliz = Marcas("Feliz");
            robo.Triste = Marcas("Triste");
            robo.Checagem = Marcas("Checagem");
        }
        // Twelve parts, B1 to E3; the digit, also kept as tag P1 to P3, is the player slot the
        // part goes to.
        foreach (char conjunto in "BCDE")
            for (int slot = 1; slot <= 3; slot++)
                new GameObject(conjunto.ToString() + slot) { tag = "P" + slot };
    }

    /// <summary>
    /// Only components added here get Start, FixedUpdate and Update, in the order they were added.
    /// </summary>
    MonoBehaviour Script(GameObject objeto, Type tipo)
    {
        var script = (MonoBehaviour)objeto.AddComponent(tipo);
        scripts.Add(script);
        return script;
    }

    static GameObject[] Marcas(string nome) => Enumerable.Range(0, 3).Select(_ =>
    {
        var marca = new GameObject(nome);
        marca.SetActive(false);
        return marca;
    }).ToArray();

    /// <summary>
    /// Finds the method by name, public or not, and skips a script that lacks it;
    /// DoNotWrapExceptions lets a script's exception surface as itself.
    /// </summary>
    static void Chamar(object script, string metodo, params object[] argumentos) =>
        script.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, argumentos, null);

    /// <summary>
    /// One frame: the line's input, Start for new scripts, FixedUpdate, the physics messages to the
    /// player, Update, the menu's buttons, and the scene that LoadScene asked for.
    /// </summary>
    public void Quadro(string linha)
    {
        // Keys count as down for this frame only; axes start at 0 and add up, so `left right`
        // gives 0.
        Input.keysDown.Clear();
        Input.horizontal = Input.vertical = 0;
        var toques = new List<GameObject>();
        var botoes = new List<string>();
        Collider2D saida = null;
        var palavras = linha.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < palavras.Length; i++)
        {
            switch (palavras[i])
            {
                case "z": Input.keysDown.Add(KeyCode.Z); break;
                case "x": Input.keysDown.Add(KeyCode.X); break;
                case "c": Input.keysDown.Add(KeyCode.C); break;
                case "q": Input.keysDown.Add(KeyCode.Q); break;
                case "e": Input.keysDown.Add(KeyCode.E); break;
                case "r": Input.keysDown.Add(KeyCode.R); break;
                case "left": Input.horizontal -= 1; break;
                case "right": Input.horizontal += 1; break;
                case "up": Input.vertical += 1; break;
                case "down": Input.vertical -= 1; break;
                case "jogar": botoes.Add("CarregarJogo"); break;
                case "creditos": botoes.Add("CarregarCreditos"); break;
                case "menu": botoes.Add("CarregarMenu"); break;
                case "sair": botoes.Add("SairJogo"); break;
                // Outside any area both stay null and no exit message is sent.
                case "sai":
                    saida = area;
                    area = null;
                    break;
                // The guard covers both words, so one with no name after it falls to default.
                case "toca" or "entra" when i + 1 < palavras.Length:
                    bool toca = palavras[i] == "toca";
                    string nome = palavras[++i];
                    // Only active objects match, so a carried, hidden part can't be touched again;
                    // `toca` matches names, `entra` tags, and the first match in scene order wins.
                    var objeto = SceneManager.objects.FirstOrDefault(o => o.activeSelf && (toca ? o.name : o.tag) == nome);
                    if (objeto && toca)
                        toques.Add(objeto);
                    else if (objeto?.GetComponent<Collider2D>() is Collider2D gatilho)
                    {
                        // From outside, `entra R1 entra R2` leaves saida at R1's trigger and area
                        // at R2's; ??= keeps an exit set earlier in the line.
                        saida ??= area;
                        area = gatilho;
                    }
                    else
                        Console.WriteLine("não há " + nome + " nesta cena");
                    break;
                default:
                    Console.WriteLine("palavra desconhecida: " + palavras[i]);
                    break;
            }
        }

        // Taken once: scripts on inactive objects get no calls, and one deactivated during this
        // frame still gets the rest of this frame's calls.
        var ativos = scripts.Where(script => script.gameObject.activeSelf).ToList();
        // Add is true only the first time, so Start runs once per script, before that frame's
        // FixedUpdate.
        foreach (var script in ativos)
            if (iniciados.Add(script))
                Chamar(script, "Start");
        foreach (var script in ativos)
            Chamar(script, "FixedUpdate");
        var jogador = Object.FindObjectOfType(typeof(Player));
        if (jogador)
        {
            foreach (var peca in toques)
                Chamar(jogador, "OnCollisionEnter2D", new Collision2D(peca));
            if (saida)
                Chamar(jogador, "OnTriggerExit2D", saida);
            // Sent every frame while area is set, so keys typed on later lines arrive together
            // with the trigger.
            if (area)
                Chamar(jogador, "OnTriggerStay2D", area);
        }
        foreach (var script in ativos)
            Chamar(script, "Update");
        var controlador = Object.FindObjectOfType(typeof(GameController));
        foreach (var botao in botoes)
            Chamar(controlador, botao);
        // Waits until every call of this frame has run on the old scene.
        if (SceneManager.sceneToLoad != null)
            Carregar(SceneManager.sceneToLoad);
    }

    static string Nome(GameObject objeto) => objeto ? objeto.name : "-";

    /// <summary>
    /// The scene and, in the game, the player's velocity, facing, slots and legs, and for each robot
    /// its balloon, the parts it holds and the markers that show in each slot.
    /// </summary>
    public string Estado()
    {
        string estado = "cena " + Cena;
        if (Object.FindObjectOfType(typeof(Player)) is not Player jogador)
            return estado;
        Vector2 velocidade = jogador.GetComponent<Rigidbody2D>().velocity;
        estado += $" | velocidade ({velocidade.x}, {velocidade.y}) | olha "
            + (jogador.gameObject.transform.localScale.x < 0 ? "esquerda" : "direita")
            + $" | slots {Nome(jogador.Slot_1_GO)} {Nome(jogador.Slot_2_GO)} {Nome(jogador.Slot_3_GO)}"
            + " | pernas " + (pernas.FirstOrDefault(jogador.GetComponent<Animator>().GetBool) ?? "-");
        foreach (var tipo in robos)
        {
            dynamic robo = Object.FindObjectOfType(tipo);
            GameObject[] slots = { robo.Slot1, robo.Slot2, robo.Slot3 };
            estado += $"\n  {robo.gameObject.tag} balao {(robo.Balao.activeSelf ? "sim" : "não")}"
                + " | pecas " + string.Join(" ", slots.Select(Nome)) + " | marcas";
            GameObject[][] marcas = { robo.Feliz, robo.Triste, robo.Checagem };
            // For slot i, joins the kinds of marker shown there: happy alone reads feliz, happy
            // with check reads feliz+check, none reads -.
            for (int i = 0; i < 3; i++)
            {
                var visiveis = new[] { "feliz", "triste", "check" }.Where((_, m) => marcas[m][i].activeSelf);
                estado += " " + (visiveis.Any() ? string.Join("+", visiveis) : "-");
            }
        }
        return estado;
    }
}
