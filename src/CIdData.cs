/*
 * Holds one saved account entry as public fields. The constructor sets every string to empty and
 * the index to zero, so a new entry has no null fields.
 */
namespace IdAdmin
{
    public class CIdData
    {
        public int intRegIndex;
        public string strTitle;
        public string strIdName;
        public string strPassWord;
        public string strCodedPass;
        public string strComment;
        public string strRegDate;

        public CIdData()
        {
            intRegIndex = 0;
            strTitle = "";
            strIdName = "";
            strPassWord = "";
            strCodedPass = "";
            strComment = "";
            strRegDate = "";
        }
    }
}
