using Xunit;

// The tests run one collection at a time: Mono (on which they run) has been seen to crash when several test threads
// load the types of Priteno.Core at once, some of which it cannot load (they name WPF types that Mono lacks).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
