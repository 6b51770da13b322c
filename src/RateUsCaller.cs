public static class RateUsCaller
{
    /// <summary>
    /// Finished matches in this run.
    /// </summary>
    public static int count;
}
