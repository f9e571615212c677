/*
 * Keeps a list of callbacks for each integer event ID and calls them with a value of type T.
 * RegisterMessageHandle appends to an ID's list, NotifyEvent calls that list in registration
 * order, and UnRegisterMessageHandler takes one callback out. Entries that are null or whose
 * Target is null are never called: NotifyEvent collects them in the shared mDeletesHandler list
 * and removes them after its loop, and UnRegisterMessageHandler drops any it passes while
 * scanning.
 */
using System.Collections.Generic;
/*
观察者模式,事件管理类
*/
public class EventManger<T>
{

    /// <summary>
    /// 一个int类型的ID和一个消息回调函数
    /// </summary>
    private Dictionary<int, List<EventFuntion<T>>> mMessageHandlers;
    /// <summary>
    /// 需要被删除的事件
    /// </summary>
    List<EventFuntion<T>> mDeletesHandler;
    /// <summary>
    /// Both collections are created here and never replaced, so the other methods can use them
    /// without null checks.
    /// </summary>
    public EventManger()
    {
        mMessageHandlers = new Dictionary<int, List<EventFuntion<T>>>();
        mDeletesHandler = new List<EventFuntion<T>>();
    }

    /// <summary>
    /// 通知某事件
    /// </summary>
    /// <param name="MessageID">事件ID</param>
    /// <param name="obj">传入事件的数据</param>
    public void NotifyEvent(int MessageID, T obj)
    {
        List<EventFuntion<T>> handles = null;
        //获取某个事件，并进行回调方法委托
        if (mMessageHandlers.TryGetValue(MessageID, out handles))
        {
            // The list is cleared only at the start of a notify, so entries from the previous call
            // stay in it until the next event with registered handlers.
            if (mDeletesHandler.Count != 0)
            {
                mDeletesHandler.Clear();
            }
            if (handles != null)
            {
                for (int i = 0; i < handles.Count; i++)
                {
                    EventFuntion<T> del = handles[i];
                    // A delegate to a static method has a null Target, so it is queued for removal
                    // here instead of being called.
                    if (del == null || del.Target == null)
                    {
                        mDeletesHandler.Add(del);
                    }
                    else
                    {
                        del(obj);
                    }
                }
                //删除不用的事件
                for (int i = 0; i < mDeletesHandler.Count; i++)
                {
                    EventFuntion<T> del = mDeletesHandler[i];
                    // Remove takes out the first equal element, so each queued copy removes one
                    // entry, and two dead copies in the list are both removed.
                    handles.Remove(del);
                }
            }
        }
    }
    /// <summary>
    /// 注册事件，什么ID传回事件管理类来通知相应事件
    /// </summary>
    /// <param name="command">ID</param>
    /// <param name="del">事件</param>
	public void RegisterMessageHandle( int command, EventFuntion<T> del)
	{
		// Null callbacks are ignored, so a null delegate is never stored by this method.
		if (del == null)
		{
			return;
		}
        List<EventFuntion<T>> handles = null;
        // An ID's list is created on its first registration. There is no duplicate check, so a
        // callback registered twice runs twice on each notify.
        if (!mMessageHandlers.TryGetValue(command, out handles))
        {
            handles = new List<EventFuntion<T>>();
            mMessageHandlers.Add(command,handles);
        }
        handles.Add(del);
	}
    /// <summary>
    /// 注销事件
    /// </summary>
    /// <param name="MessageID"></param>
    /// <param name="del"></param>
    public void UnRegisterMessageHandler(int MessageID, EventFuntion<T> del)
    {
        //获得当前回调列表
        List<EventFuntion<T>> handles = null;
        if (mMessageHandlers.TryGetValue(MessageID, out handles))
        {
            if (handles != null)
            {
                //回调列表中去除该回调
                for (int i = handles.Count - 1; i >= 0; i--)
                {
                    // Matching compares Target and Method rather than the delegate instance, so a
                    // new delegate built from the same method on the same object still matches.
                    // Dead entries after the match are pruned, but those before it are left.
                    EventFuntion<T> tempdel = handles[i];
                    if (tempdel == null || tempdel.Target == null)
                    {
                        handles.Remove(tempdel);
                    }
                    else if (del != null && tempdel.Target == del.Target && tempdel.Method == del.Method)
                    {
                        // Matched by owner object and method: only the most recent registration of
                        // del goes, then the scan stops.
                        handles.Remove(tempdel);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 注销所有回调
    /// </summary>
	public void UnRegisterAllMessageHandle()
	{
		// Every ID and its list are dropped. A later registration creates a fresh list for its ID.
		if (this.mMessageHandlers != null)
		{
			this.mMessageHandlers.Clear();
		}
	}
}
