/*
 * Fades a CanvasGroup's alpha up to 1, holds it for two seconds, then fades it back to 0. One
 * coroutine handle is kept per direction, so the same direction never runs twice at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CanvasGroup_Manager : MonoBehaviour
{
    Coroutine StartCora;
    Coroutine EndCora;
    CanvasGroup CanvasG;
    private void Start()
    {
        CanvasG = GetComponent<CanvasGroup>();
    }       
    public void FadeIn()
    {
        // Fading in cancels a running fade-out, so the two loops never fight over alpha.
        if (EndCora != null)
        {
            StopCoroutine(EndCora);
            EndCora = null;
        }
        if (StartCora == null)
        {
            StartCora = StartCoroutine(FadeInCora());
        }
       
    }
    IEnumerator FadeInCora()
    {
        while (CanvasG.alpha < 1)
        {
            yield return new WaitForSeconds(0.01f);
            CanvasG.alpha += 0.01f;
        }
        // A FadeIn call during this two-second hold is ignored, because StartCora is still set.
        yield return new WaitForSeconds(2f);
        FadeOut();
        StartCora = null;
    }

    //Включаем FadeOut корутину в случае когда переход активен И он НЕ запущен
    public void FadeOut()
    {
        if (EndCora == null)
        {
            EndCora = StartCoroutine(FadeOutCora());
        }     
    }
    //Начинаем сбрасывать активность до 0, если он больше 0
    IEnumerator FadeOutCora()
    {
        while (CanvasG.alpha > 0)
        {
            yield return new WaitForSeconds(0.01f);
            CanvasG.alpha -= 0.01f;
        }

        EndCora = null;
    }
}
