// Stand-in for the Oculus Integration's OVRHaptics, OVRHapticsChannel and OVRHapticsClip: plain,
// no controller vibrates. A clip keeps its samples; a channel keeps the last clip it was given and
// counts them, so tests can see what would have been played. Own code, written from the
// project's callers.

public static class OVRHaptics
{
    public static readonly OVRHapticsChannel LeftChannel = new OVRHapticsChannel();
    public static readonly OVRHapticsChannel RightChannel = new OVRHapticsChannel();

    public sealed class OVRHapticsChannel
    {
        /// <summary>The clip of the last Preempt, or null.</summary>
        public OVRHapticsClip LastClip { get; private set; }

        /// <summary>How many times Preempt was called.</summary>
        public int PreemptCount { get; private set; }

        /// <summary>Plays the clip at once in place of whatever was playing: here it is only kept.</summary>
        public void Preempt(OVRHapticsClip clip)
        {
            LastClip = clip;
            ++PreemptCount;
        }
    }
}

/// <summary>Up to capacity vibration samples, each a strength 0 to 255.</summary>
public class OVRHapticsClip
{
    private readonly byte[] samples_;

    public OVRHapticsClip(int capacity)
    {
        samples_ = new byte[capacity < 0 ? 0 : capacity];
    }

    public int Count { get; private set; }

    /// <summary>Appends a sample; a full clip ignores it.</summary>
    public void WriteSample(byte sample)
    {
        if (Count < samples_.Length)
        {
            samples_[Count++] = sample;
        }
    }
}
