using UnityEngine;
using UnityEngine.UI;

public class MineTrigger : MonoBehaviour
{
    public Text HoldUseButton;

    public float waitTime = 0.5f;

    public bool MineAreaBool;

    public Image MineFillImage;
    void Start()
    {
        MineAreaBool = false;
        HoldUseButton.text = "";
    }

    void Update()
    {
        if (ControlFreak2.CF2Input.GetButton("Use"))
        {
            OnPress();
        }
        else if (!ControlFreak2.CF2Input.GetButton("Use"))
        {
            OnRelease();

        }
    }

    /// <summary>
    /// Only an object tagged Player shows the prompt and enables defuse progress.
    /// </summary>
    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            HoldUseButton.text = "按住下方按钮拆除";
            MineAreaBool = true;

        }
    }

    public void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            HoldUseButton.text = "";

            MineAreaBool = false;

        }
    }

    public void OnPress()
    {
        if (MineAreaBool)
        {
            // At the default waitTime of 0.5 this adds 0.6 a second, so a held button fills the
            // image in about 1.7 s. fillAmount is clamped to 0..1.
            MineFillImage.fillAmount += 0.3f / waitTime * Time.deltaTime;
        }
        // The exact comparison works because fillAmount clamps at 1. Completion and the reward run
        // once: MissionComplete sets CompleteOnce.
        if (MineFillImage.fillAmount == 1f && !GameManager.instance.CompleteOnce)
        {
            FindObjectOfType<GameManager>().MissionComplete();
            FindObjectOfType<Rewards>().Rewardftn();
        }

    }

    public void OnRelease()
    {
        // At the default waitTime this drains 0.8 a second, clamped at 0.
        MineFillImage.fillAmount -= 0.4f / waitTime * Time.deltaTime;

    }



}
