/*
 * An event name paired with a payload about a sketch, its page and an item; the nullable indexes
 * and id may be left unset.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using Nexus.IntegrationWeb;

sealed class SketchEventMessage
{
    public string Event;
    public SketchPayload Data;

    internal sealed class SketchPayload
    {
        public string SketchFile;
        public SketchInfo SketchInfo;
        public string[][] SubjectInfo;
        public DefinedAreaData[] DefinedAreas;
        public SketchPageData Page;
        public int? PageIndex;
        public int? ItemIndex;
        public int? ItemUniqueId;
        public string ItemName;
    }
}
