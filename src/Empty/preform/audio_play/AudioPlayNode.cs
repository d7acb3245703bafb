/*
 * Spawns a one-off 2D audio player by instantiating the packed scene, loading the stream from the
 * given resource path and adding it under the parent; a null path spawns nothing.
 */
using Godot;

namespace Empty.preform.audio_play;

public partial class AudioPlayNode : AudioStreamPlayer2D
{
    private static readonly PackedScene Scene = GD.Load<PackedScene>(
        "res://preform/audio_play/AudioPlayNode.tscn");

    public static void PlayAudio(Node parent, string path)
    {
        if (path == null) return;

        var audioNode = Scene.Instantiate<AudioPlayNode>();
        audioNode.SetPath(path);
        parent.AddChild(audioNode);
    }

    private void SetPath(string path)
    {
        Stream = GD.Load<AudioStream>(path);
    }

    private void on_finished()
    {
        // Queues this player for deletion at the end of the frame.
        QueueFree();
    }
}
