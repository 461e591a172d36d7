using Xunit;

// Conexao and the forms keep static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
