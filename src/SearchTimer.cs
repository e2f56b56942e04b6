/*
 * Counts elapsed search time up toward a duration and shows the remaining time, advancing only
 * while no windows exist. Reaching the duration sends the completed message. PauseTimer freezes
 * the count for a given time and shows a stopped label. Penalty adds seconds to the elapsed time,
 * which shortens what remains.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

[AddComponentMenu("Search/Search Timer")]
public class SearchTimer : Singleton<SearchTimer> {
    
    public SpriteText timerText;

    bool started = false;
    bool paused = false;
    float innerTimer = 0f;
    float timerDuration = 0f;

    float pauseTimer = 0f;
    float pauseDuration = 0f;

	[SerializeField]
	private GameObject warningBack;


    public void Penalty(float secs) {
        innerTimer += secs;
    }

    void Update () {
        if (!Game.GetWindowState().ExistWindows())
        {
            if (started && !paused)
            {
                innerTimer += Time.deltaTime;

                if (innerTimer >= timerDuration)
                {
                    // Clearing started stops further updates, so the message is sent only once per
                    // StartTimer.
                    started = false;
                    MessageSender.SendSearchTimerCompletedMessage(timerDuration);
                }

                float remain = timerDuration - innerTimer;

                // Example: 65.4 seconds remaining becomes 64.4 and displays 01:04. Once time is
                // up, the seconds go negative and are clamped to 0.
                TimeSpan ts = TimeSpan.FromSeconds(remain - 1);
                int m = ts.Minutes;
                int s = ts.Seconds;

                if (s < 0) s = 0;
                timerText.Text = TextUtils.FormatTime(m, s);

                // The warning backdrop turns on at 30 seconds or less. StartTimer turns it off
                // again.
                if(remain <= 30f && !warningBack.active) {
					warningBack.SetActiveRecursively(true);
				}
            }
            else if (started && paused)
            {
                // Pause time also advances only while no windows exist.
                pauseTimer += Time.deltaTime;

                if (pauseTimer >= pauseDuration)
                {
                    paused = false;
                    return;
                }

                timerText.Text = Localization.GetText("Loc_stopped_timer");
            }
        }
	}

    public float GetValue() {
        return innerTimer;
    }

    public void StartTimer(float d) {
        timerDuration = d;
        innerTimer = 0f;
        started = true;
		warningBack.SetActiveRecursively(false);
    }

    public void PauseTimer(float d) {
        // A pause requested before StartTimer, or after the timer has completed, is ignored.
        if (started) {
            pauseDuration = d;
            pauseTimer = 0f;
            paused = true;
        }
    }
    
    public void SetDefaultTimerText() {
      timerText.Text = "00:00";
    }

    public bool IsPaused()
    {
        return paused;
    }
}
