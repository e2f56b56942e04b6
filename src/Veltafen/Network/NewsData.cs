/*
 * Holds one news item's title, content and date, fixed by the constructor and only read back
 * through getters.
 */
using System;

namespace Veltafen.Network
{
    public class NewsData
    {
        private string title;
        private string content;
        private DateTime date;

        /// <summary>
        /// Stores the arguments as given without null checks, so the getters return them unchanged.
        /// </summary>
        public NewsData(string t, string c, DateTime dt)
        {
            title = t;
            content = c;
            date = dt;
        }

        public string GetTitle()
        {
            return title;
        }

        public string GetContent()
        {
            return content;
        }

        public DateTime GetDate()
        {
            return date;
        }
    }
}
