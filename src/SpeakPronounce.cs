/*
 * Turns the Chinese text into pinyin and speaks it through a PronounceCore on the same object.
 */
using UnityEngine;
/// <summary>
/// 中文转拼音并发音
/// </summary>
public class SpeakPronounce : MonoBehaviour
{
 
    public string inputChinese;
    public string inputPinYin;
    PronounceCore core;
    void Start()
    {
        // core is only set in Start, so the methods below need Start to have run first.
        core =GetComponent<PronounceCore>();
    }
    public void OnConvert()
    {
        inputPinYin = core.ConvertPinYin(inputChinese);
    }
    public void OnSpeak()
    {
        core.Speak(inputPinYin);
    }
    public void ConvertAndSpeak()
    {
        // Converts and speaks without storing the result in inputPinYin.
        string pinYin = core.ConvertPinYin(inputChinese);
        core.Speak(pinYin);
    }
}
