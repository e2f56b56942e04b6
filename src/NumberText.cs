/*
 * Animates a SpriteText counting from one integer to another over a set time, optionally shown as
 * a value over a maximum.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(SpriteText))]
public class NumberText : MonoBehaviour
{
    public enum NumberMode : int {
        Single = 0,
        Double = 1
    }
    
    bool running = false;
    float timer;
    float time;
    int nOld;
    int nNew;
    SpriteText st;
    int maxNumber;
    NumberMode mode;
    
	/// <summary>
	/// This must be called before anything shows, because Update does nothing until running is set.
	/// It caches the SpriteText, shows the old value at once and restarts the timer.
	/// </summary>
	public void SetNumber(int numberOld, int numberNew, int max = 0, float time = 1f, NumberMode mode = NumberMode.Single){
        nOld = numberOld;
        nNew = numberNew;
        this.time = time;
        this.timer = 0f;
        this.maxNumber = max;
        this.mode = mode;
        
        st = GetComponent<SpriteText>();
        st.Text = nOld.ToString();
        
        running = true;
    }
    
    void Update(){
        if(running) {
            float perc = timer / time;
            if(perc < 1){
                // This is a linear step truncated toward zero. From 10 to 110 over 1 second, at
                // 0.255 seconds the step is 25 and the text shows 35.
                int val = (int)((float)(nNew - nOld) * perc);
                val = nOld + val;
                if(mode == NumberMode.Single) {
                    st.Text = val.ToString();
                }
                else {
                    st.Text = val.ToString() + "/" + maxNumber.ToString();
                }
            }else{
                // Once the time has passed, the exact target is shown and the animation stops.
                // With time 0, perc is NaN on the first frame, so this branch is taken at once.
                running = false;
                if(mode == NumberMode.Single){
                    st.Text = nNew.ToString();
                }
                else {
                    st.Text = nNew.ToString() + "/" + maxNumber.ToString();
                }
            }
            
            timer += Time.deltaTime;
        }
    }
}
