/*
 * Holds one manual step as loaded from data. Id, action and comment are returned as stored.
 */
namespace Veltafen.DataResources
{
    public class ManualStep
    {
        public ManualStep(string id, string text, string action, string comment)
        {
            this.id = id;
            this.text = text;
            this.action = action;
            this.comment = comment;
        }

        public string GetId()
        {
            return this.id;
        }

        public string GetText()
        {
            // The stored text is a localization key, translated on every call rather than once
            // when the step is created.
            return Localization.GetText(this.text);
        }

        public string GetAction()
        {
            return this.action;
        }

        public string GetComment()
        {
            return this.comment;
        }

        private string id;

        private string text;

        private string action;

        private string comment;
    }
}
