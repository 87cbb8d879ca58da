// Bases and element records of the tag data (TagModels). The code names them only; their members
// are not in the source and nothing reads them.
namespace x6540e9ebaa7c91de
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
