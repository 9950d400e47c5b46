using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HUDTimer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(HUDPulse());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public IEnumerator HUDPulse()
    {
        // Hides this object eight seconds after Start; nothing here shows it again.
        yield return new WaitForSeconds(8f);
        gameObject.SetActive(false);
    }
}
