/*
 * Shows a loop range on a timeline slider as two markers and a filled bar, with marker x values in
 * the 0..1 local range. Init must supply the timeline, loop, transport and project settings
 * objects before the marker events run, since those events push timecodes to the loop controller.
 * Every path that moves a marker ends in SetLoopSelection. That method places the bar at the
 * smaller marker, sizes it to their gap and records whether the markers crossed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor {
  public class LoopSelectionBehaviour : MonoBehaviour, ILoopSelectionBehaviour {

    [SerializeField]
    Transform loopInMarkerTransform = null, loopOutMarkerTransform = null, loopSliderTransform = null, loopFilledSliderTransform;

    [SerializeField]
    Image loopFilledSliderTexture;

    [SerializeField] Transform sliderHandleTransform = null;

    ILoopSelectionController loopSelectionController_;
    ITransportController transportController_;
    ITimelineUtility timelineUtility_;
    IProjectSettings projectSettings_;

    Sprite loopInSprite_, loopOutSprite_;
    Image loopInImage_, loopOutImage_;

    bool haveCrossed_ = false;

    public void Init(ITimelineUtility timelineUtility, ILoopSelectionController loopSelectionController, ITransportController transportController, IProjectSettings projectSettings) {
      timelineUtility_ = timelineUtility;
      loopSelectionController_ = loopSelectionController;
      transportController_ = transportController;
      projectSettings_ = projectSettings;
    }

    void Start() {
      loopInImage_ = loopInMarkerTransform.GetComponent<Image>();
      loopOutImage_ = loopOutMarkerTransform.GetComponent<Image>();
      // The original sprites are kept so SwitchLoopMarkerVisuals can swap them and later restore
      // them.
      loopInSprite_ = loopInMarkerTransform.GetComponent<Image>().sprite;
      loopOutSprite_ = loopOutMarkerTransform.GetComponent<Image>().sprite;
    }

    void Update() {
      // Checked each frame: if either marker is hidden, the bar's slider is hidden too, but
      // markers and bar keep their positions.
      if (!loopInMarkerTransform.gameObject.activeSelf || !loopOutMarkerTransform.gameObject.activeSelf) {
        loopSliderTransform.gameObject.SetActive(false);
      }
    }

    /** Updates the position of the loopInMarker */
    public void SetLoopStartLocalPosition(float position) {
      UpdateXPosition(loopInMarkerTransform, position);
      SetLoopSelection();
    }

    /** Updates the position of the loopOutMarker */
    public void SetLoopEndLocalPosition(float position) {
      UpdateXPosition(loopOutMarkerTransform,position);
      SetLoopSelection();
    }
    public void ShowLoop() {
      // ShowLoop and HideLoop switch both markers and the bar's slider together, without moving
      // anything or informing the loop controller.
      loopInMarkerTransform.gameObject.SetActive(true);
      loopOutMarkerTransform.gameObject.SetActive(true);
      loopSliderTransform.gameObject.SetActive(true);
    }

    public void HideLoop() {
      loopInMarkerTransform.gameObject.SetActive(false);
      loopOutMarkerTransform.gameObject.SetActive(false);
      loopSliderTransform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Crossed markers swap their sprites. haveCrossed_ is the value from the last
    /// SetLoopSelection, so call that first.
    /// </summary>
    public void SwitchLoopMarkerVisuals() {
      if (!haveCrossed_) {
        loopInImage_.sprite = loopInSprite_;
        loopOutImage_.sprite = loopOutSprite_;
      } else {
        loopOutImage_.sprite = loopInSprite_;
        loopInImage_.sprite = loopOutSprite_;
      }
    }

    /** Updates the start & End position of the loop selection */
    public void UpdateLoopTransform(float loopInTimecode, float loopOutTimecode) {
      // calculate the position in 0-1
      var loopInPosition = timelineUtility_.GetLocalPosition(loopInTimecode);
      // Unlike SetLoopStartLocalPosition, these x values are written without the 0..1 clamp; only
      // the filled bar's position is clamped.
      var newPositionIn = loopInMarkerTransform.localPosition;
      newPositionIn.x = loopInPosition;
      loopInMarkerTransform.localPosition = newPositionIn;

      var loopOutPosition = timelineUtility_.GetLocalPosition(loopOutTimecode);
      var newPositionOut = loopOutMarkerTransform.localPosition;
      newPositionOut.x = loopOutPosition;
      loopOutMarkerTransform.localPosition = newPositionOut;

      SetLoopSelection();
    }

    public void UnityEventSetLoopInMarker() {
      var position = loopInMarkerTransform.localPosition;
      // Only x follows the slider handle, and the marker keeps its y and z.
      position = new Vector3(sliderHandleTransform.localPosition.x, position.y, position.z);
      loopInMarkerTransform.localPosition = position;
      loopInMarkerTransform.gameObject.SetActive(true);
       // Setting In while the Out marker is hidden opens the loop to the session end: Out goes to
       // x 1, and its timecode becomes the session length plus the project offset.
       if (!loopOutMarkerTransform.gameObject.activeSelf)
        {
          loopOutMarkerTransform.gameObject.SetActive(true);
          var outPosition = loopOutMarkerTransform.localPosition;
          outPosition.x = 1;
          loopOutMarkerTransform.localPosition = outPosition;
          loopSelectionController_.SetLoopOut(transportController_.GetSessionLength() + projectSettings_.TimecodeOffset);
        }
      // The In timecode comes from the timeline utility's current timecode, not from the marker's
      // position.
      loopSelectionController_.SetLoopIn(timelineUtility_.GetTimecode());

        if (loopOutMarkerTransform.gameObject.activeSelf) {
          loopFilledSliderTransform.gameObject.SetActive(true);
        }

      // If In passed Out, Out is dragged to In's x, leaving a zero-width bar.
      if (loopInMarkerTransform.localPosition.x > loopOutMarkerTransform.localPosition.x
      ) {
        var outPos = loopOutMarkerTransform.localPosition;
        outPos.x = loopInMarkerTransform.localPosition.x;
        loopOutMarkerTransform.localPosition = outPos;
      }
     
      if (!loopSliderTransform.gameObject.activeSelf) {
        loopSliderTransform.gameObject.SetActive(true);
      }
       SetLoopSelection();
    }

    // On Trigger of loopOutMarker
    public void UnityEventSetLoopOutMarker() {
      var position = loopOutMarkerTransform.localPosition;
      position = new Vector3(sliderHandleTransform.localPosition.x, position.y, position.z);
      loopOutMarkerTransform.localPosition = position;

      loopOutMarkerTransform.gameObject.SetActive(true);
      // This mirrors the In case: a missing In marker starts at x 0 with the project's timecode
      // offset.
      if (!loopInMarkerTransform.gameObject.activeSelf)
      {
        loopInMarkerTransform.gameObject.SetActive(true);
        var inPosition = loopInMarkerTransform.localPosition;
        inPosition.x = 0;
        loopInMarkerTransform.localPosition = inPosition;
        loopSelectionController_.SetLoopIn(projectSettings_.TimecodeOffset);
      }
      loopSelectionController_.SetLoopOut(timelineUtility_.GetTimecode());

      // An Out marker left of In pulls In to the same x.
      if (loopOutMarkerTransform.localPosition.x < loopInMarkerTransform.localPosition.x
      ) {
        var inPos = loopInMarkerTransform.localPosition;
        inPos.x = loopOutMarkerTransform.localPosition.x;
        loopInMarkerTransform.localPosition = inPos;
      }
      if (loopInMarkerTransform.gameObject.activeSelf) {
        loopFilledSliderTransform.gameObject.SetActive(true);
      }

      SetLoopSelection();
    }

    void SetLoopSelection() {
      var loopIn = loopInMarkerTransform.localPosition;
      var loopOut = loopOutMarkerTransform.localPosition;
      // In 0.2 and Out 0.7 put the bar at 0.2 with fill 0.5, while In 0.8 and Out 0.3 count as
      // crossed and put the bar at 0.3, still with fill 0.5; equal positions don't count as
      // crossed.
      haveCrossed_ = loopIn.x > loopOut.x;
      var minPos = haveCrossed_ ? loopOut : loopIn;
      UpdateXPosition(loopFilledSliderTransform, minPos.x);
      loopFilledSliderTexture.fillAmount = Mathf.Abs(loopOut.x - loopIn.x);
    }
    static void UpdateXPosition(Transform tr, float position)
    {
      var newPosition = tr.localPosition;
      // Out-of-range values snap to the ends, so 1.3 becomes 1 and -0.2 becomes 0, while y and z
      // are kept.
      newPosition.x = Mathf.Clamp(position, 0, 1);
      tr.localPosition = newPosition;
    }
  }
}
