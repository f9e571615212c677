using System;

/*
角色事件管理类
*/
public class RoleEventManagerText : EventManger<System.Object>
{
    /// <summary>
    /// Created on the first GlobalSingleton call; the field is public, so setting it to null makes
    /// the next call build an empty hub.
    /// </summary>
    public static RoleEventManagerText mInstance = null;

    public static RoleEventManagerText GlobalSingleton()
    {
        if (mInstance == null)
        {
            mInstance = new RoleEventManagerText();
        }

        return mInstance;
    }

    /// <summary>
    /// 通知某事件
    /// </summary>
    /// <param name="MessageID">事件ID</param>
    /// <param name="obj">传入事件的数据</param>
    public void NotifyEvent(int MessageID, System.Object obj)
    {
        base.NotifyEvent(MessageID, obj);
    }

    /// <summary>
    /// 注册事件
    /// </summary>
    /// <param name="command">事件ID</param>
    /// <param name="del">回调方法</param>
    public void RegisterMessageHandle(int command, EventFuntion<System.Object> del)
    {
        base.RegisterMessageHandle(command, del);
    }
    /// <summary>
    /// 注销事件
    /// </summary>
    public void UnRegisterHandler(int MessageId, EventFuntion<System.Object> del)
    {
        // Removes the most recent registration of that callback, as the base method does.
        base.UnRegisterMessageHandler(MessageId, del);
    }
}
