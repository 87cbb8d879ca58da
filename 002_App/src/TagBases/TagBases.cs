// Bases and element records of the tag data (TagModels), which names them only; they have no
// members and nothing reads them.
namespace TagBases
{
    public class mk { }
    public class mL { }
    public class mm { }
    public class mG { }
    public class mn { }
}

namespace TagModels
{
    public class HE { }
    public class ME { }
}
