/*
 * On activation it hides this object, shows RefToObjectItself, then runs the base effect.
 */
using UnityEngine;

public class Buildable_Stuff : Quest_Object
{
    public GameObject RefToObjectItself;

    protected override void ShowEffectOfActivation()
    {
        transform.gameObject.SetActive(false);
        RefToObjectItself.SetActive(true);
        base.ShowEffectOfActivation();

    }
}
