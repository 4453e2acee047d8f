/*
 * Takes carried parts from the player into three slots and gives them back, each slot on its own
 * key (Q, E, R), and once all three are filled shows a happy or sad marker per slot by the part's
 * name. ChecarPecas swaps parts between the player's slot fields and this robot's and shows check
 * markers; Update calls Desejo each frame while all three placed flags are set and clears a flag
 * once its slot empties. Start must run before ChecarPecas, which reads the player that Start
 * finds.
 */
using UnityEngine;

public class Robo4 : MonoBehaviour
{
    private Player scriptPlayer;
    public GameObject Slot1, Slot2, Slot3;
    public bool Slot_1_Colocado, Slot_2_Colocado, Slot_3_Colocado;
    /// <summary>
    /// Kept after a part is taken back, but its flag is cleared then, and setting the flag again
    /// rewrites the name.
    /// </summary>
    public string Nome_Slot1, Nome_Slot2, Nome_Slot3;
    public GameObject Balao;
    /// <summary>
    /// Marker arrays are indexed by slot, 0 to 2.
    /// </summary>
    public GameObject [] Feliz;
    public GameObject [] Triste;
    public GameObject [] Checagem;
    // Start is called before the first frame update
    void Start()
    {
        scriptPlayer = FindObjectOfType(typeof(Player)) as Player;
        Slot_1_Colocado = false;
        Slot_2_Colocado = false;
        Slot_3_Colocado = false;
        Balao.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
        
        // Judging repeats each frame while all three are placed, and the check markers give way to
        // the verdict.
        if (Slot_1_Colocado && Slot_2_Colocado && Slot_3_Colocado) {
            Desejo();
            Checagem[0].SetActive(false);
            Checagem[1].SetActive(false);
            Checagem[2].SetActive(false);
        }  
        
        // A part taken back clears its flag, so judging stops and the other slots keep their last
        // markers.
        if (Slot1 == null) {
            Slot_1_Colocado = false;
        }
        if (Slot2 == null) {
            Slot_2_Colocado = false;
        }
        if (Slot3 == null) {
            Slot_3_Colocado = false;
        }
    }
    /// <summary>
    /// Placing and taking back sit in an if/else per slot, so one press moves a part only one way
    /// in a frame.
    /// </summary>
    public void ChecarPecas() {
        if (scriptPlayer.Slot_1 && Slot1 == null) {
            print ("Pronto para dar peca");
            // The ready line prints on each call in this state; only Q places the part.
            if (Input.GetKeyDown(KeyCode.Q)) {
                print("Dar peca para robo");
                Nome_Slot1 = scriptPlayer.Slot_1_GO.name;
                Slot1 = scriptPlayer.Slot_1_GO;
                // Emptied so the part is held by the robot alone.
                scriptPlayer.Slot_1_GO = null;
                scriptPlayer.Slot_1_Name = null;
                scriptPlayer.Slot_1 = false;
                Slot_1_Colocado = true;
                // Check marker: a placed part not yet judged.
                Checagem[0].SetActive(true);
            }
        } else if (scriptPlayer.Slot_1 == false || scriptPlayer.Slot_1_GO == null) {
            // Same key as placing; Update then clears the flag of the emptied slot.
            if(Slot1 != null && Input.GetKeyDown(KeyCode.Q)) {
                scriptPlayer.Slot_1_GO = Slot1.gameObject;
                scriptPlayer.Slot_1 = true;
                scriptPlayer.Slot_1_Name = scriptPlayer.Slot_1_GO.name;
                Checagem[0].SetActive(false);
                Slot1 =  null;
            }    
        }

        // An empty slot shows no verdict.
        if (Slot1 == null) {
            Feliz[0].SetActive(false);
            Triste[0].SetActive(false);
        }

        // Needs a carried slot 2 part and this slot empty. The E key moves it here.
        if (scriptPlayer.Slot_2 && Slot2 == null) {
            print ("Pronto para dar peca");
            if (Input.GetKeyDown(KeyCode.E)) {
                print("Dar peca para robo");
                Nome_Slot2 = scriptPlayer.Slot_2_GO.name;
                Slot2= scriptPlayer.Slot_2_GO;
                scriptPlayer.Slot_2_GO = null;
                scriptPlayer.Slot_2_Name = null;
                scriptPlayer.Slot_2 = false;
                Slot_2_Colocado = true;
                Checagem[1].SetActive(true);
            }
        } else if (scriptPlayer.Slot_2 == false && Slot2 != null && Input.GetKeyDown(KeyCode.E)) {
                scriptPlayer.Slot_2_GO = Slot2.gameObject;
                scriptPlayer.Slot_2 = true;
                scriptPlayer.Slot_2_Name = scriptPlayer.Slot_2_GO.name;
                Checagem[1].SetActive(false);
                Slot2 =  null;
        }

        if (Slot2 == null) {
            Feliz[1].SetActive(false);
            Triste[1].SetActive(false);
        }

        if (scriptPlayer.Slot_3 && Slot3 == null) {
            print ("Pronto para dar peca");
            if (Input.GetKeyDown(KeyCode.R)) {
                print("Dar peca para robo");
                Nome_Slot3 = scriptPlayer.Slot_3_GO.name;
                Slot3= scriptPlayer.Slot_3_GO;
                scriptPlayer.Slot_3_GO = null;
                scriptPlayer.Slot_3_Name = null;
                scriptPlayer.Slot_3 = false;
                Slot_3_Colocado = true;
                Checagem[2].SetActive(true);
            }
        } else if (scriptPlayer.Slot_3 == false && Slot3 != null && Input.GetKeyDown(KeyCode.R)) {
                scriptPlayer.Slot_3_GO = Slot3.gameObject;
                scriptPlayer.Slot_3 = true;
                scriptPlayer.Slot_3_Name = scriptPlayer.Slot_3_GO.name;
                Checagem[2].SetActive(false);
                Slot3 =  null;
        }

        if (Slot3 == null) {
            Feliz[2].SetActive(false);
            Triste[2].SetActive(false);
        }
    }
    /// <summary>
    /// Each slot wants one exact GameObject name: E1, E2 and E3 here. Any other name shows the sad
    /// marker.
    /// </summary>
    public void Desejo() {
        if (Nome_Slot1 == "E1") {
            Feliz[0].SetActive(true);
            Triste[0].SetActive(false);
        }else {
            Feliz[0].SetActive(false);
            Triste[0].SetActive(true);
        }
        if (Nome_Slot2 == "E2") {
            Feliz[1].SetActive(true);
            Triste[1].SetActive(false);
        }else {
            Feliz[1].SetActive(false);
            Triste[1].SetActive(true);
        }
        if (Nome_Slot3 == "E3") {
            Feliz[2].SetActive(true);
            Triste[2].SetActive(false);
        }else {
            Feliz[2].SetActive(false);
            Triste[2].SetActive(true);
        }
    }
}
