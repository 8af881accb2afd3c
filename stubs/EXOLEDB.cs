// Stand-in for EXOLEDB, the Exchange store's provider that calls the sink.
public interface IExStoreEventInfo
{
}

public interface IExStoreAsyncEvents
{
	void OnSave(IExStoreEventInfo pEventInfo, string bstrURLItem, int lFlags);
	void OnDelete(IExStoreEventInfo pEventInfo, string bstrURLItem, int lFlags);
}
