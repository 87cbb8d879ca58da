namespace Fentetor
{
    public partial class App
    {
        /// <summary>
        /// The document the part's tools work on: the host document of the running command, bound
        /// by the licence check (<see cref="cFe"/>), as the unit conversions and view set lists read it.
        /// </summary>
        public Autodesk.Revit.DB.Document ActiveDocument => cFe?.Document;
    }
}
