/// <summary>
/// Keeps an int in memory only as its XOR with a random mask chosen at construction; reading Value
/// applies the same XOR to get it back.
/// </summary>
public struct GRRuntimeInt
{
    int m_mask;
    int m_val;

    public GRRuntimeInt(int defaultInt)
    {
        m_mask = UnityEngine.Random.Range(0, 99999999);
        m_val = defaultInt ^ m_mask;
    }

    public int Value
    {
        get
        {
            return m_val ^ m_mask;
        }
        set
        {
            m_val = value ^ m_mask;
        }
    }
}
