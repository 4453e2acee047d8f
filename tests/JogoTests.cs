/*
 * Drive the Motor frame by frame with the console's own words and check the scene's objects, the
 * player's and the first robot's fields, the printed output and the text of Estado. Jogo gives a
 * fresh game in which no game script has started yet, so the first line passed to it runs together
 * with every script's Start.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// One class, so that the tests, which share the engine's static scene and input, run one at a time.
public class JogoTests
{
    // The started program, in the game after `jogar`, fed these lines one frame each.
    static Motor Jogo(params string[] linhas)
    {
        // A new Motor resets the scene and the quit flag; `jogar` lays out the game at the end of
        // its frame.
        var motor = new Motor();
        motor.Quadro("jogar");
        foreach (var linha in linhas)
            motor.Quadro(linha);
        return motor;
    }

    /// <summary>
    /// Searches every object, hidden ones too, unlike FindObjectOfType; parts the player picked up
    /// are hidden.
    /// </summary>
    static GameObject Objeto(string nome) => SceneManager.objects.Find(objeto => objeto.name == nome);

    static Player Jogador => (Player)Object.FindObjectOfType(typeof(Player));

    /// <summary>
    /// Only Robo1, the robot tagged R1.
    /// </summary>
    static Robo1 Robo => (Robo1)Object.FindObjectOfType(typeof(Robo1));

    [Fact]
    public void BotoesDoMenuCarregamAsCenasESaem()
    {
        var motor = new Motor();
        Assert.Equal("SampleScene", motor.Cena);
        motor.Quadro("jogar");
        Assert.Equal("SampleScene1", motor.Cena);
        motor.Quadro("creditos");
        Assert.Equal("Credito", motor.Cena);
        motor.Quadro("menu");
        Assert.Equal("SampleScene", motor.Cena);
        // The constructor cleared the flag, whatever an earlier test left.
        Assert.False(Application.quitRequested);
        motor.Quadro("sair");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void JogadorAndaPorEixoEViraParaOLadoDaEntrada()
    {
        // Speed 5 on each axis; moving left flips the scale's x to -1.
        var motor = Jogo("left up");
        Assert.Equal((-5f, 5f), (Jogador.GetComponent<Rigidbody2D>().velocity.x, Jogador.GetComponent<Rigidbody2D>().velocity.y));
        Assert.Equal(-1f, Jogador.gameObject.transform.localScale.x);
        // An empty line stops the motion but keeps the last facing.
        motor.Quadro("");
        Assert.Equal(0f, Jogador.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(-1f, Jogador.gameObject.transform.localScale.x);
        motor.Quadro("right");
        Assert.Equal(1f, Jogador.gameObject.transform.localScale.x);
    }

    [Fact]
    public void PecaTocadaVaiParaSeuSlotSoSeEleEstaLivre()
    {
        // Each part goes to the slot of its digit and is hidden while carried.
        var motor = Jogo("toca B1 toca C2 toca D3");
        Assert.Equal(("B1", "C2", "D3"), (Jogador.Slot_1_Name, Jogador.Slot_2_Name, Jogador.Slot_3_Name));
        Assert.Same(Objeto("C2"), Jogador.Slot_2_GO);
        Assert.False(Objeto("B1").activeSelf || Objeto("C2").activeSelf || Objeto("D3").activeSelf);
        // All three slots are full, so these parts stay in the world.
        motor.Quadro("toca C1 toca B2 toca B3");
        Assert.Equal(("B1", "C2", "D3"), (Jogador.Slot_1_Name, Jogador.Slot_2_Name, Jogador.Slot_3_Name));
        Assert.True(Objeto("C1").activeSelf && Objeto("B2").activeSelf && Objeto("B3").activeSelf);
    }

    [Fact]
    public void PecaDeixadaVoltaAoMundoEOSlotFicaVazio()
    {
        // z, x and c drop slots 1, 2 and 3.
        Jogo("toca B1 toca C2 toca D3", "z x c");
        Assert.True(Objeto("B1").activeSelf && Objeto("C2").activeSelf && Objeto("D3").activeSelf);
        Assert.Equal((false, false, false), (Jogador.Slot_1, Jogador.Slot_2, Jogador.Slot_3));
        Assert.Null(Jogador.Slot_1_GO ?? Jogador.Slot_2_GO ?? Jogador.Slot_3_GO);
    }

    [Fact]
    public void PecaDoSlot1EscolheAsPernas()
    {
        // An empty first frame lets the scripts start; the legs are then Normal.
        var motor = Jogo("");
        var pernas = new[] { ("B1", "Ar"), ("C1", "Agua"), ("D1", "Fogo"), ("E1", "Terra") };
        Assert.True(Jogador.playerAnimator.GetBool("Normal"));
        foreach (var (peca, animacao) in pernas)
        {
            motor.Quadro("toca " + peca);
            Assert.True(Jogador.playerAnimator.GetBool(animacao));
            Assert.False(Jogador.playerAnimator.GetBool("Normal"));
            motor.Quadro("z");
            // Normal is checked after one more empty frame.
            motor.Quadro("");
            Assert.True(Jogador.playerAnimator.GetBool("Normal"));
            Assert.False(Jogador.playerAnimator.GetBool(animacao));
        }
    }

    [Fact]
    public void JogadorMorreEnquantoOsTresSlotsEstaoCheios()
    {
        var saida = new StringWriter();
        // Captures the console so the player's printed death line can be found.
        Console.SetOut(saida);
        var motor = Jogo("toca B1 toca C2");
        Assert.DoesNotContain("Jogador morre", saida.ToString());
        motor.Quadro("toca D3");
        Assert.Contains("Jogador morre", saida.ToString());
        motor.Quadro("c");
        // Cleared so the last check covers only the next frame's output.
        saida.GetStringBuilder().Clear();
        motor.Quadro("");
        Assert.DoesNotContain("Jogador morre", saida.ToString());
    }

    [Fact]
    public void BalaoDoRoboApareceNaAreaESomeAoSair()
    {
        var motor = Jogo("toca B1");
        for (int robo = 1; robo <= 4; robo++)
        {
            motor.Quadro("entra R" + robo);
            Assert.Contains($"R{robo} balao sim", motor.Estado());
            motor.Quadro("sai");
            Assert.Contains($"R{robo} balao não", motor.Estado());
            // Q after leaving places nothing: the part stays with the player.
            motor.Quadro("q");
            Assert.Equal("B1", Jogador.Slot_1_Name);
        }
    }

    [Fact]
    public void RoboRecebeAPecaEDevolveComAMesmaTecla()
    {
        // The first line fills the slots, the second enters R1, the third places all three parts.
        var motor = Jogo("toca B1 toca B2 toca B3", "entra R1", "q e r");
        Assert.Equal(("B1", "B2", "B3"), (Robo.Slot1.name, Robo.Slot2.name, Robo.Slot3.name));
        Assert.Null(Jogador.Slot_1_GO ?? Jogador.Slot_2_GO ?? Jogador.Slot_3_GO);
        motor.Quadro("toca C1");
        // Robot slot 1 is full, so Q neither takes C1 nor gives back B1.
        motor.Quadro("q");
        Assert.Equal("B1", Robo.Slot1.name);
        Assert.Equal("C1", Jogador.Slot_1_Name);
        motor.Quadro("z");
        // C1 is dropped and Q takes B1 back; the happy markers of slots 2 and 3 stay because
        // judging stopped.
        motor.Quadro("q");
        motor.Quadro("");
        Assert.Same(Objeto("B1"), Jogador.Slot_1_GO);
        Assert.Contains("pecas - B2 B3 | marcas - feliz feliz", motor.Estado());
        // E and R take the other two parts back.
        motor.Quadro("e r");
        Assert.Equal((true, "B2", true, "B3"), (Jogador.Slot_2, Jogador.Slot_2_Name, Jogador.Slot_3, Jogador.Slot_3_Name));
        // A single placed part gets only its check marker.
        motor.Quadro("q");
        Assert.Contains("pecas B1 - - | marcas check - -", motor.Estado());
        // A robot keeps the part of a full slot when the player offers another.
        for (int robo = 1; robo <= 4; robo++)
        {
            motor = Jogo("toca B2 toca B3", "entra R" + robo, "e r", "toca C2 toca C3", "e r");
            Assert.Contains($"R{robo} balao sim | pecas - B2 B3 | marcas - check check", motor.Estado());
        }
    }

    [Fact]
    public void CadaRoboJulgaAsTresPecasQuandoEstaoTodasColocadas()
    {
        // Robot i wants the set conjuntos[i], and the next set, wrapping round, is judged sad: for
        // R4, E is happy and B sad.
        string[] conjuntos = { "B", "C", "D", "E" };
        for (int robo = 0; robo < 4; robo++)
        {
            foreach (var (conjunto, marca) in new[] { (conjuntos[robo], "feliz"), (conjuntos[(robo + 1) % 4], "triste") })
            {
                var motor = Jogo($"toca {conjunto}1 toca {conjunto}2 toca {conjunto}3", "entra R" + (robo + 1), "q e r");
                // The appended newline anchors the match at the end of the robot's line, so the
                // three markers must be its last ones.
                Assert.Contains($"R{robo + 1} balao sim | pecas {conjunto}1 {conjunto}2 {conjunto}3 | marcas {marca} {marca} {marca}\n", motor.Estado() + "\n");
            }
        }
    }
}
