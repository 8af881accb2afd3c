// Example: the Exchange store's part, saving the item args[0] with flags args[1] (default 1, a new item).
class Program
{
	static void Main(string[] args)
	{
		new MyEventSink.ExchEventSink().OnSave(null, args[0], args.Length > 1 ? int.Parse(args[1]) : 1);
	}
}
