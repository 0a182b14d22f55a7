using UnityEngine;
using UnityEngine.UI;

public class LocalizationText : MonoBehaviour
{
    public enStringEnum stringEnum;

    // Start is called before the first frame update
    void Start()
    {
        // Runs once, so later language changes won't update this Text.
        gameObject.GetComponent<Text>().text = LocalizationManager.GetGameString(stringEnum);
    }
}
