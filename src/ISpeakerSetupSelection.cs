/*
 * Selects a speaker setup by int index, the same type as the project's SpeakerSetup setting.
 */
namespace TorlaNor
{
    public interface ISpeakerSetupSelection
    {
        void SetSpeakerSetup(int index);
    }
}
