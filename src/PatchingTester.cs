using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MELVANIA.SO;

/// <summary>
/// Downloads a text file and writes it to "PatchData", a relative path.
/// </summary>
public class PatchingTester : MonoBehaviour
{
    public GunDataSO gunDataSO;
    private string url = "https://patches.example/PatchingTest.txt";

    // Start is called before the first frame update
    void Start()
    {
    }

   IEnumerator FetchData()
   {
        WWW www = new WWW(url);
        // Yielding on WWW waits until the download completes.
        yield return www;
        Debug.Log(www.text);
        System.IO.File.WriteAllText("PatchData", www.text);
   }

    // Update is called once per frame
    void Update()
    {
        
    }
}
