/*
 * Empty MonoBehaviour; its Start and Update methods do nothing.
 */
using UnityEngine;

public class BaseUI : MonoBehaviour
{
   

    void Start()
    {
    }

    void Update()
    {
    }
}
