/// <summary>
/// Paging contract: load the current, next, previous, first or last page, and report the page
/// count.
/// </summary>
public interface IPageablePanel
{
    void LoadCurrent();
    void LoadNext();
    void LoadPrev();
    void LoadFirst();
    void LoadLast();

    int GetPageCount();
}
