// PLACEHOLDER (issue 8): stands only until the central server's classes are written.
namespace adatbazis
{
    public class Uploader { public void UploadMainWoT(string local, string remote, OleDbAdatbazis db) { } }
    public class UpdateData
    {
        public UpdateData(OleDbAdatbazis db) { }
        public void GetReal() { }
        public void DoItAsServer() { }
    }
    public class Update { }
}
