/*
 * Asset type, created from the SharedValue menu, that holds an IAutomationRecorder through
 * SharedValue.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    [CreateAssetMenu(fileName = "SharedAutomationRecorder", menuName = "SharedValue/SharedAutomationRecorder")]

    public class SharedAutomationRecorder : SharedValue<IAutomationRecorder>
    { }

}
