/*
 * Moves a 2D character from the raw input axes, lets it carry up to three parts, one per slot, and
 * passes key presses to a robot's part exchange while the character stands in that robot's
 * trigger. Touching an object tagged P1, P2 or P3 fills the matching empty slot, hides the object
 * and keeps its reference and name; Z, X and C drop them again. The robot scripts read and write
 * the public slot fields directly, so Slot_n, Slot_n_GO and Slot_n_Name are shared state that both
 * sides keep in step. The name in slot 1 also picks the leg animation each frame.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private Rigidbody2D playerRB;
    private Robo1 scriptRobo1;
    private Robo2 scriptRobo2;
    private Robo3 scriptRobo3;
    private Robo4 scriptRobo4;
    // ChecarPecas of the robot whose trigger the player stands in, or null.
    private System.Action checarPecasRobo;
    //velocidade 
    private float Horizontal;
    private float Vertical;
    public float Velocidade;
    //peças que o jogador tem
    public bool Slot_1, Slot_2, Slot_3;
    /// <summary>
    /// The carried part's GameObject name; an empty string and null both mean nothing is carried,
    /// and slot 1's name drives ControlePernas.
    /// </summary>
    public string Slot_1_Name, Slot_2_Name, Slot_3_Name;
    /// <summary>
    /// A carried part stays deactivated in the scene while referenced here or by a robot, and
    /// nothing moves it.
    /// </summary>
    public GameObject Slot_1_GO, Slot_2_GO, Slot_3_GO;
    public Animator playerAnimator;  
    
    public bool olhandoEsquerda;
    public bool Apertar;
    public GameObject Dropar;
    // Start is called before the first frame update
    void Start()
    {

        playerRB = GetComponent<Rigidbody2D>();
        playerAnimator = GetComponent<Animator>();
        // Looked up once, taking the first instance found; an R1 to R4 trigger needs its robot
        // script present in the scene, as the trigger handlers use these references without a null
        // check.
        scriptRobo1 = FindObjectOfType(typeof(Robo1)) as Robo1;
        scriptRobo2 = FindObjectOfType(typeof(Robo2)) as Robo2;
        scriptRobo3 = FindObjectOfType(typeof(Robo3)) as Robo3;
        scriptRobo4 = FindObjectOfType(typeof(Robo4)) as Robo4;
        Slot_1 = false;
        Slot_2 = false;
        Slot_3 = false;
        Apertar = false;
    }

    // Update is called once per frame
    void Update()
    {

        // The robot's give and take keys are read here, as GetKeyDown holds for one frame, not
        // for one physics step.
        checarPecasRobo?.Invoke();

        // Horizontal is the value from the last FixedUpdate, so zero input keeps the current
        // facing.
        if (Horizontal > 0 && olhandoEsquerda) {
            Flip();
        }else if (Horizontal < 0 && !olhandoEsquerda)  {
            Flip();
        }

        ControlePernas();
       
        // The part is reactivated at its own unchanged position, so it reappears where it was
        // picked up; then the slot is emptied.
        if(Slot_1_GO && Input.GetKeyDown(KeyCode.Z)) {
            Slot_1_GO.SetActive(true); 
            Slot_1_GO = null;
            Slot_1 = false;
            Slot_1_Name = ""; 
        }

        if (Slot_2_GO && Input.GetKeyDown(KeyCode.X)) {
            Slot_2_GO.SetActive(true);
            Slot_2_GO = null;
            Slot_2 = false;
            Slot_2_Name = "";

        }

        if (Slot_3_GO && Input.GetKeyDown(KeyCode.C)) {
            Slot_3_GO.SetActive(true);
            Slot_3_GO = null;
            Slot_3 = false;
            Slot_3_Name = "";
        }
        

        if (Slot_1_GO == null) {
            Apertar = false;
        }
        // Keeps the Slot_2 and Slot_3 flags in step with their references, so a slot whose
        // GameObject is gone counts as empty.
        if (Slot_2_GO == null) {
            Slot_2 = false;
        }
        if (Slot_3_GO == null) {
            Slot_3 = false;
         }
        // Holding all three parts at once only prints a message here.
        if (Slot_1 && Slot_2 && Slot_3) {
            print("Jogador morre");
        }
    }

    private void FixedUpdate() {
    Horizontal = Input.GetAxisRaw("Horizontal");
    Vertical = Input.GetAxisRaw("Vertical");
    
    // Each axis is scaled on its own, so a diagonal is faster: Velocidade 5 with both axes at 1
    // gives velocity (5, 5), about 7.07 in length.
    playerRB.velocity = new Vector2 (Horizontal * Velocidade, Vertical * Velocidade);
    }
    
    /// <summary>
    /// The tag picks the slot and the slot flag blocks a second pickup, so touching another P1 part
    /// while carrying one leaves that part in the scene.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision) {
        switch (collision.gameObject.tag) {
            case "P1":
                if (collision.gameObject.tag == "P1" && !Slot_1) {
                    Slot_1_GO = collision.gameObject;
                    Slot_1 = true;
                    collision.gameObject.SetActive(false);
                    Slot_1_Name = collision.gameObject.name;
                }
                break;
            case "P2":
                if (collision.gameObject.tag == "P2" && !Slot_2) {
                    Slot_2_GO = collision.gameObject;
                    Slot_2 = true;
                    collision.gameObject.SetActive(false);
                    Slot_2_Name = collision.gameObject.name;
                }
                break;
            case "P3":
                if (collision.gameObject.tag == "P3" && !Slot_3) {
                    Slot_3_GO = collision.gameObject;
                    Slot_3 = true;
                    collision.gameObject.SetActive(false);
                    Slot_3_Name = collision.gameObject.name;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called every physics step while overlapping a robot trigger; it marks that robot's
    /// ChecarPecas, which Update then runs each frame of the stay.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision) {
        switch (collision.gameObject.tag) {
            case "R1":
                // Assigned again on every physics step of the stay; with two robot triggers
                // overlapping, the one handled last in the step decides which robot reads the
                // keys.
                checarPecasRobo = scriptRobo1.ChecarPecas;
                scriptRobo1.Balao.SetActive(true);
                Apertar = false;
                break;
            case "R2":
                checarPecasRobo = scriptRobo2.ChecarPecas;
                scriptRobo2.Balao.SetActive(true);
                Apertar = false;
                break;
            case "R3":
                checarPecasRobo = scriptRobo3.ChecarPecas;
                scriptRobo3.Balao.SetActive(true);
                Apertar = false;
                break;
            case "R4":
                checarPecasRobo = scriptRobo4.ChecarPecas;
                scriptRobo4.Balao.SetActive(true);
                Apertar = false;
                break;
            default:
             break;
        }
    }
    /// <summary>
    /// Hides the robot's speech balloon and stops reading its keys once the player walks away.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision) {
        // Cleared for any trigger the player leaves, whatever its tag, before the tag picks which
        // balloon to hide.
        checarPecasRobo = null;
        switch (collision.gameObject.tag) {
            case "R1":
                scriptRobo1.Balao.SetActive(false);
                break;
            case "R2":
                scriptRobo2.Balao.SetActive(false);
                break;
            case "R3":
                scriptRobo3.Balao.SetActive(false);
                break;
            case "R4":
                scriptRobo4.Balao.SetActive(false);
                break;
            default:
            break;
        }
    }

    /// <summary>
    /// Sets exactly one of the five animator bools true from the slot 1 name, e.g. a part named D1
    /// sets Fogo and clears the other four; an empty or null name, as left by a drop or by a robot
    /// taking the part, falls to the default and sets Normal.
    /// </summary>
    public void ControlePernas() {
        switch(Slot_1_Name) {
            case "E1": //Pernetas de Árvore
            playerAnimator.SetBool("Terra", true);
            playerAnimator.SetBool("Normal", false);
            playerAnimator.SetBool("Agua", false);
            playerAnimator.SetBool("Ar", false);
            playerAnimator.SetBool("Fogo", false);
            break;
            case "D1": //Pernetas de Fogo
            playerAnimator.SetBool("Normal", false);
            playerAnimator.SetBool("Terra", false);
            playerAnimator.SetBool("Agua", false);
            playerAnimator.SetBool("Ar", false);
            playerAnimator.SetBool("Fogo", true);
            break;
            case "C1": //Pernetas de Água
            playerAnimator.SetBool("Terra", false);
            playerAnimator.SetBool("Normal", false);
            playerAnimator.SetBool("Agua", true);
            playerAnimator.SetBool("Ar", false);
            playerAnimator.SetBool("Fogo", false);
            break;
            case "B1": //Pernetas de Ar
            playerAnimator.SetBool("Terra", false);
            playerAnimator.SetBool("Normal", false);
            playerAnimator.SetBool("Agua", false);
            playerAnimator.SetBool("Ar", true);
            playerAnimator.SetBool("Fogo", false);
            break;
            default:
            playerAnimator.SetBool("Normal", true);
            playerAnimator.SetBool("Terra", false);
            playerAnimator.SetBool("Agua", false);
            playerAnimator.SetBool("Ar", false);
            playerAnimator.SetBool("Fogo", false);
            print("Sem terra");
            break;
        }    
    }
    /// <summary>
    /// The facing flag and the sign of the x scale always change together, so calling this twice
    /// restores the original scale.
    /// </summary>
    private void Flip() {

        olhandoEsquerda = !olhandoEsquerda;
        Vector3 currentScale = gameObject.transform.localScale;
        currentScale.x *= -1;
        gameObject.transform.localScale = currentScale;
    }
}
