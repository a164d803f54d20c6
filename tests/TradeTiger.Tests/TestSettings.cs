// The tests share the program's static state (GeneralEvents, UserInfo, settings): they run one class at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
