using UnityEngine;

using System;
using System.Collections.Generic;
using Veltafen.Network;

[AddComponentMenu("Network/News Received Handler")]
public class NewsReceivedHandler : TwoStateHandler<Action<List<NewsData>>, Action<int>>
{
    /* 
     * Для передачи новости
     * news - массив новостей
     */
    public void OnNewsReceived(List<NewsData> news)
    {
        // With no registered action, the news list is dropped.
        if (action != null)
        {
            action(news);
        }
    }
    /* 
     * Для передачи ошибки
     * error - код ошибки
     */
    public void OnNewsReceivedFail(int error)
    {
        // The error code is passed on unchanged; nothing happens without a fail action.
        if (failAction != null)
        {
            failAction(error);
        }
    }
}
