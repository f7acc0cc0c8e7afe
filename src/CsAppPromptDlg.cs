/*
 * Singleton that shows a message dialog just over one second after startup. It shows it again
 * after the app resumes from a pause longer than 30 seconds. Before it shows, SetCoinsCount can
 * supply a value, and -1 selects a blank text with OneTexture. HidePromptDlg closes the dialog and
 * is reached through ButtonScripts' "SureButton".
 */
using UnityEngine;

public class CsAppPromptDlg : MonoBehaviour
{
    #region Singleton implementation of class CsAppPromptDlg

    private static CsAppPromptDlg _instance = null;
    public static CsAppPromptDlg Instance
    {
        get
        {
            if(!_instance) {
                // Find it if it exists.
                _instance = FindObjectOfType( typeof(CsAppPromptDlg) ) as CsAppPromptDlg;
                // If not, Create a ScriptAssistant container object.
                if(!_instance) {
                    var obj = new GameObject();
                    obj.name = "CsAppPromptDlgContainer";
                    _instance = obj.AddComponent<CsAppPromptDlg>();
                }
            }
            return _instance;
        }
    }
 
    #endregion
    
    private bool IsHidePromptDlg = false;
    private bool IsShowPromptDlg = true;
    private float HideTimer = 0.0f;
    private float ShowTimer = 0.0f;
    private System.DateTime LeftTime;
    
	public GameObject MsgDlg;
    public TextMesh GoldTextMesh;
	private float Coins;
    public Texture OneTexture;
    public Texture SecondTexture;
	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {   
        // IsShowPromptDlg starts true, so the first showing needs no pause.
        if(IsShowPromptDlg == true)
        {
            ShowTimer += Time.deltaTime;
            if(ShowTimer > 1)
            {
                ShowPromptDlg();
                ShowTimer = 0.0f;
                IsShowPromptDlg = false;
            }
        }
	}
	
	void OnApplicationPause(bool pause)
	{
	    if(pause)
        {
            LeftTime = System.DateTime.Now;
        }
        else
        {
            // 0.5 minutes is 30 s. If resume arrives with no recorded pause, LeftTime is still
            // DateTime.MinValue and the dialog is shown.
            if(System.DateTime.Now.Subtract(LeftTime).TotalMinutes > 0.5f)
			{
                IsShowPromptDlg = true;
            }
        }
	}
    
    private void ShowPromptDlg()
    {
        // This treats -1 as a special value inside a small float tolerance. Coins starts at 0, so
        // without SetCoinsCount the dialog shows "0".
        if(Coins > -1.000001 && Coins < -0.999999)
        {
            GoldTextMesh.text = " ";
            
            MsgDlg.renderer.material.mainTexture = OneTexture;
        }
        else
        {
            MsgDlg.renderer.material.mainTexture = SecondTexture;
            
            GoldTextMesh.text = Coins.ToString();
        }
        MsgDlg.SetActiveRecursively(true);
        
        IsHidePromptDlg = true;
    }
	
  
    public void HidePromptDlg()
    {
        MsgDlg.SetActiveRecursively(false);
        
        IsHidePromptDlg = false;
    }
    
    public void SetCoinsCount(float CoinsCount)
    {
        Coins = CoinsCount;
    }
}
