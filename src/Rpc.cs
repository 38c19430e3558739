/*
 * Each subclass names one server method and its arguments. The base turns them into a dictionary,
 * sends it as JSON through GameServer.Request, and parses the reply into RpcInfoData. The request
 * goes out when GetRequestEnum first runs, but getInfoData is set only after the coroutine resumes
 * a frame later, so callers must run it to the end before reading the result. On success, the
 * reply's ua is copied into Profile.Instance.ua and its cash is taken off the user's cash.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using SimpleJSON;

/* 
 * 服务器请求：发送 {"method": ..., 参数} 给服务器，回复解析到 getInfoData（ret 0 为成功）。
 * 回复中带的新 ua 和扣掉的钻石由这里写回 Profile。
 */
public class Rpc
{
    public RpcInfoData getInfoData;
    private Dictionary<string, object> request = new Dictionary<string, object>();

    protected Rpc(string method, params object[] args)
    {
        request["method"] = method;
        // Arguments come as name, value pairs, and a trailing odd argument is ignored.
        // RpcUpdevilstore(2, 1, 3) sends {"method":"updevilstore","index":2,"num":1,"type":3}.
        for (int i = 0; i + 1 < args.Length; i += 2)
            request[(string)args[i]] = args[i + 1];
    }

    public IEnumerator GetRequestEnum()
    {
        string reply = GameServer.Request(JsonSerializer.Serialize(request));
        yield return null;
        getInfoData = new RpcInfoData();
        // A nonzero ret leaves Profile untouched; the caller checks ret itself.
        getInfoData.SetData(JSONNode.Parse(reply));
        if (getInfoData.ret == 0)
        {
            if (getInfoData.ua != null)
                Profile.Instance.ua.SetData(getInfoData.ua);
            Profile.Instance.user.AddCash(-getInfoData.cash);
        }
    }
}

public class RpcInfoData : Data
{
    public int ret;
    /// <summary>
    /// Raw JSON nodes, stored as received and not converted here.
    /// </summary>
    public JSONNode userDevilStore;
    public int progressNum;
    public JSONNode userItem;
    public JSONNode ua;
    public int cash;
}

public class RpcRefreshdevilstore : Rpc
{
    public int curType;

    public RpcRefreshdevilstore(int type) : base("refreshdevilstore", "type", type)
    {
        // Kept on the object so the type that was sent can be read back alongside the reply.
        curType = type;
    }
}

public class RpcUpdevilstore : Rpc
{
    public RpcUpdevilstore(int index, int num, int type) : base("updevilstore", "index", index, "num", num, "type", type)
    {
    }
}

public class RpcGetdevilaward : Rpc
{
    public RpcGetdevilaward(int index) : base("getdevilaward", "index", index)
    {
    }
}

public class RpcZodiaclevelup : Rpc
{
    public RpcZodiaclevelup() : base("zodiaclevelup")
    {
    }
}

public class RpcZodiacclearcd : Rpc
{
    public RpcZodiacclearcd() : base("zodiacclearcd")
    {
    }
}

public class RpcDeletefriend : Rpc
{
    public RpcDeletefriend(string ids) : base("deletefriend", "ids", ids)
    {
    }
}
