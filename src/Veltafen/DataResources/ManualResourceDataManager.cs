/*
 * Loads the manual steps from the Resources text asset "Data/manual" and looks them up by id.
 * LoadManager parses the XML with external resolution disabled. Each step element under the
 * top-level manual element becomes a ManualStep built from its id, text and action attributes plus
 * the text of a comment child. Other elements are ignored.
 */
namespace Veltafen.DataResources
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using UnityEngine;

    public class ManualResourceDataManager
    {
        public ManualResourceDataManager(List<ManualStep> steps)
        {
            this.steps = steps;
        }

        public List<ManualStep> GetSteps()
        {
            return this.steps;
        }

        public ManualStep GetStep(string id)
        {
            // Steps are searched in file order. With duplicate ids the first one wins, and an
            // unknown id returns null.
            return this.steps.Where(s => s.GetId() == id).FirstOrDefault();
        }

        public static ManualResourceDataManager LoadManager()
        {
            var steps = new List<ManualStep>();
            var xml = (TextAsset)Resources.Load("Data/manual", typeof(TextAsset));
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml.text);
            // Enumerating the document yields only its top-level nodes, so steps are read only
            // when the root element is named manual.
            foreach (XmlNode node in doc)
            {
                if (node.Name == "manual")
                {
                    foreach (XmlNode subNode in node.ChildNodes)
                    {
                        if (subNode.Name == "step")
                        {
                            var id = subNode.GetStringAttribute("id");
                            var text = subNode.GetStringAttribute("text");
                            var action = subNode.GetStringAttribute("action");
                            var comment = string.Empty;
                            // If a step has several comment children, the last one's text is kept.
                            // With none, the comment stays an empty string.
                            foreach (XmlNode commentNode in subNode.ChildNodes)
                            {
                                if (commentNode.Name == "comment")
                                {
                                    comment = commentNode.InnerText;
                                }
                            }

                            steps.Add(new ManualStep(id, text, action, comment));
                        }
                    }
                }
            }

            return new ManualResourceDataManager(steps);
        }

        private List<ManualStep> steps;
    }
}
