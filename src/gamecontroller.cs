using System;
using UnityEngine;

public class gamecontroller : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Registers a repeating timer named "GCCollect" that forces a full garbage collection.
        TimerManager.AddTimerRepeat("GCCollect", 1, delegate (object[] args)
        {
            GC.Collect();
        });
    }
    void CollectGarbage()
    {
        GC.Collect();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
