// The game keeps its state in statics, as a Unity player process does: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
