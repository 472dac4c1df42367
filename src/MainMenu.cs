using UnityEngine;

/// <summary>
/// One instance per menu button; the enter, info and leave flags decide which action its click
/// performs.
/// </summary>
public class MainMenu : MonoBehaviour {
    //Switch Textures.
    public Texture2D normTexture;
    public Texture2D rollTexture;

    //Boolean values for GUI buttons.
    public bool enterButton = false;
    public bool infoButton = false;
    public bool leaveButton = false;

    //So that we can turn off the Main Menu.
    private MouseLook mLook;
    private CharacterMotor cMotor;

    public GUITexture infoTexture;
    public GUITexture presTexture;

    private GameObject fpc;

    public ArcElectricHermite arcA1;
    public ArcElectricHermite arcA2;
    public ArcElectricHermite arcA3;
    public ArcElectricHermite arcA4;
    public ArcElectricHermite arcA5;
    public ArcElectricHermite arcA6;

    private GameObject arm;

    /// <summary>
    /// Player look and movement stay disabled until the enter button is clicked.
    /// </summary>
    void Start () {
        //Find the player.
        fpc = GameObject.Find("FPC-PrileTia-01");
        //Get the MouseLook, severe it, attach it back.
        mLook = fpc.GetComponent<MouseLook>();
        mLook.enabled = false;
        //Get the Player's Mover, severe it, attach it back.
        cMotor = fpc.GetComponent<CharacterMotor>();
        cMotor.enabled = false;
        
        //Turn off the Arm Animations.
        arm = GameObject.Find("Arm");
        arm.animation.enabled = false;
        
        //Turn off the information texture.
        infoTexture.enabled = false;
        
        //Turn on A sections.
        arcA1.arcSwitch(true);
        arcA2.arcSwitch(true);
        arcA3.arcSwitch(true);
        arcA4.arcSwitch(true);
        arcA5.arcSwitch(true);
        arcA6.arcSwitch(true);
    }

    //Rolling Menu Selection Code.
    void OnMouseEnter(){
        // The presentation texture is hidden on the first hover and never re-enabled here.
        guiTexture.texture = rollTexture;
        presTexture.enabled = false;
    }
    //Rolling Menu Selection Code.
    void OnMouseExit(){
        guiTexture.texture = normTexture;
    }

    //Click Menu Selection Code.
    void OnMouseUp() {
        //Play/Start.
        if (enterButton) {
            //Re-implement MouseLook.
            mLook.enabled = true;
            cMotor.enabled = true;
            
            //Turn off the Tooltips/GUI.
            infoTexture.enabled = false;
        } 
        //Turn on the additional info.
        else if (infoButton) {
            //Un/check according to condition set before.
            if (!infoTexture.enabled) {
                infoTexture.enabled = true;
            } else if (infoTexture.enabled) {
                infoTexture.enabled = false;
            }
        } else if (leaveButton) {
            //Quit the application.
            Application.Quit();
        }
    }

    void Update () {
    }
}
