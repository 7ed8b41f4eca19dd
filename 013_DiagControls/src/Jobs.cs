using ZenbeFen.JobManager;

namespace DiagControls
{
  /// <summary>
  /// Job that carries a message and its target category to the callback cb, which moves the message
  /// into that category.
  /// </summary>
  public class CJobMessageChangesCategory : clsAsyncJob
  {
    CCategoryData _cat;   // constructor input
    CMessageData _msg;    // constructor input

    public CJobMessageChangesCategory(delAsyncJobExecute cb, CCategoryData cat, CMessageData msg)
      : base(0, null, cb)
    {
      _cat = cat;
      _msg = msg;
    }
    internal CCategoryData Category
    {
      get { return _cat; }
    }
    internal CMessageData Message
    {
      get { return _msg; }
    }
  }

  /// <summary>
  /// Job that carries a message, its category and whether it is to be expanded or collapsed.
  /// </summary>
  public class CJobMessageExpand : clsAsyncJob
  {
    CCategoryData _cat;   // constructor input
    CMessageData _msg;    // constructor input
    bool _bExpand;        // constructor input

    public CJobMessageExpand(delAsyncJobExecute cb, CCategoryData cat, CMessageData msg, bool bExpand)
      : base(0, null, cb)
    {
      _cat = cat;
      _msg = msg;
      _bExpand = bExpand;
    }
    internal CCategoryData Category
    {
      get { return _cat; }
    }
    internal CMessageData Message
    {
      get { return _msg; }
    }
    internal bool Expand
    {
      get { return _bExpand; }
    }
  }

  /// <summary>
  /// Job that carries a message, its category and its new activated state for the callback to
  /// apply.
  /// </summary>
  public class CJobMessageUpdate : clsAsyncJob
  {
    CCategoryData _cat;   // constructor input
    CMessageData _msg;    // constructor input
    bool _bActivated;

    public CJobMessageUpdate(delAsyncJobExecute cb, CCategoryData cat, CMessageData msg, bool bActivated)
      : base(0, null, cb)
    {
      _cat = cat;
      _msg = msg;
      _bActivated = bActivated;
    }
    internal CCategoryData Category
    {
      get { return _cat; }
    }
    internal CMessageData Message
    {
      get { return _msg; }
    }
    internal bool Activated
    {
      get { return _bActivated; }
    }
  }
}
