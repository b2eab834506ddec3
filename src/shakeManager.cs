using System.Collections;
using UnityEngine;

/// <summary>
/// Camera shake. The camera jitters around its resting position for the given time, then goes back
/// to it.
/// </summary>
public class shakeManager : MonoBehaviour
{
    public static shakeManager ssm;
    public Vector3 origin;

    void Awake()
    {
        ssm = this;
        origin = transform.localPosition;
    }
    public static void Shake(float amount, float time)
    {
        ssm.StartCoroutine(ssm.shakeCamera(amount, time));
    }
    IEnumerator shakeCamera(float amount, float time)
    {
        for (float passed = 0; passed < time; passed += Time.deltaTime)
        {
            transform.localPosition = origin + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
            yield return null;
        }
        transform.localPosition = origin;
    }
}
