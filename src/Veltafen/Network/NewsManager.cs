using System.Collections.Generic;

namespace Veltafen.Network
{
/// <summary>
/// Data holder of NewData list
/// </summary>
public class NewsManager
{
    /// <summary>
    /// received becomes true on any SetNews call, even with an empty list. Before that, GetNews
    /// returns an empty list.
    /// </summary>
    private bool received = false;
    private List<NewsData> newsList = new List<NewsData>();
    
    /// <summary>
    /// устанавливает прочитанные данные
    /// </summary>
    public void SetNews(List<NewsData> news)
    {
        // The caller's list is kept by reference, so later changes to it show through GetNews.
        newsList = news;
        received = true;
    }
    /// <summary>
    /// возвращает прочитанные данные
    /// </summary>
    public List<NewsData> GetNews()
    {
        return newsList;
    }
    /// <summary>
    /// возвращает флаг, когда новости загружены
    /// </summary>
    public bool NewsReceived()
    {
        return received;
    }
}
}
