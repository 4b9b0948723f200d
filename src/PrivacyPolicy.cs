/*
 * Unity component exposing one public Transform field, backBtn, assignable in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivacyPolicy : MonoBehaviour
{
    public Transform backBtn;
    private void Start()
    {
       
    }

    private void Update()
    {

    }
}
