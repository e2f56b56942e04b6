using UnityEngine;

/// <summary>
/// Класс, отвечающий за момент между ячейками.
/// </summary>
public class AlchemyBezie : MonoBehaviour
{
    /// <summary>
    /// Таймер.
    /// </summary>
    private float timer;
    /// <summary>
    /// p0 точка.
    /// </summary>
    private Vector3 p0;
    /// <summary>
    /// p1 точка.
    /// </summary>
    private Vector3 p1;    
    /// <summary>
    /// p2 точка.
    /// </summary>
    private Vector3 p2;
    /// <summary>
    /// Продолжительность.
    /// </summary>
    private float duration;
    /// <summary>
    /// Запущено ли движение?
    /// </summary>
    private bool started;
    /// <summary>
    /// Действие завершения.
    /// </summary>
    private System.Action completeAction;

    /// <summary>
    /// Начать движение.
    /// </summary>
    /// <param name='p0'>
    /// Начало.
    /// </param>
    /// <param name='p1'>
    /// Точка.
    /// </param>
    /// <param name='p2'>
    /// Конец.
    /// </param>
    /// <param name='time'>
    /// Продолжительность.
    /// </param>
    /// <param name='action'></param>
    public void StartMoving(Vector3 p0, Vector3 p1, Vector3 p2, float time, System.Action action)
    {
        this.p0 = p0;
        this.p1 = p1;
        this.p2 = p2;
        
        print("start anim with: " + p0 + " and " + p1 + " and " + p2);
        
        this.duration = time;
        this.completeAction = action;
        
        // The object jumps to p0 right away, so the first frame does not show its old position.
        transform.localPosition = p0;
        timer = 0;
        started = true;
    }

    /// <summary>
    /// Обновление.
    /// </summary>
    private void Update()
    {
        if (started)
        {
            timer += Time.deltaTime;
            // t is the fraction of duration elapsed; a duration of 0 makes t infinite, so the move
            // ends on the first frame at p2.
            float t = timer / duration;
            transform.localPosition = (1-t) * (1-t) * p0 + 2 * t * (1-t) * p1 + t * t * p2;
            
            
            // t overshoots 1 by up to one frame, so the position snaps exactly to p2.
            if (t >= 1)
            {
                started = false;
                timer = 0;
                transform.localPosition = p2;
                // started is cleared before the callback, so the callback may call StartMoving
                // again.
                if (completeAction != null) 
                    completeAction();
            }
        }
    }
}
