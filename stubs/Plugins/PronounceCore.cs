// Stand-in for the PronounceCore pinyin/speech plugin: no pinyin conversion or speech here; ConvertPinYin returns its input and Speak plays nothing.
using UnityEngine;

public class PronounceCore : MonoBehaviour
{
    public string ConvertPinYin(string text)
    {
        return text;
    }

    public void Speak(string text)
    {
    }
}
