// Windows Forms controls are not for several threads at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
