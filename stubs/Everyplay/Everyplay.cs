// Stand-in for the Everyplay video recording SDK (Everyplay): not the SDK, a plain replacement that logs what it is asked.
using System;
using UnityEngine;

public static class Everyplay
{
    static bool recording, recorded;

    public static event Action<bool> ReadyForRecording;

    static Everyplay()
    {
        EngineHost.Resetting += () => { recording = recorded = false; ReadyForRecording = null; };
    }

    public static bool IsRecordingSupported()
    {
        // Always true in this stub, whatever the device, where the SDK reports whether recording
        // is possible.
        return true;
    }

    public static bool IsRecording()
    {
        return recording;
    }

    public static void StartRecording()
    {
        Debug.Log("Everyplay: StartRecording");
        recording = true;
    }

    public static void StopRecording()
    {
        Debug.Log("Everyplay: StopRecording");
        if (recording) recorded = true;
        recording = false;
    }

    public static void SetMetadata(string key, object value)
    {
        Debug.Log("Everyplay: SetMetadata " + key + " = " + value);
    }

    public static void PlayLastRecording()
    {
        Debug.Log(recorded ? "Everyplay: PlayLastRecording" : "Everyplay: PlayLastRecording (nothing recorded)");
    }
}
