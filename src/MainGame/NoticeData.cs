namespace MainGame
{
    /// <summary>
    /// Title and text of the notice dialog (UI_Notice).
    /// </summary>
    public class NoticeData
    {
        public string title;
        public string content;
    }
}
