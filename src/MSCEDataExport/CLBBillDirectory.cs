/*
 * One chapter node in a bill library's tree. It holds its own bills and child chapters, and
 * GetChapterById searches the subtree depth-first by the numeric id assigned at load time.
 */
using System.Collections.Generic;

namespace MSCEDataExport
{
    //清单库章节目录
    public class CLBBillDirectory
    {
        private int m_nDirId;
        private SChapterInfo m_ChapterInfo;
        private List<CLBBillDirectory> m_vChildChapter = new List<CLBBillDirectory>();
        private List<SLBBillData> m_vQuota = new List<SLBBillData>();

        internal CLBBillDirectory(int nDirId, string strChapterName)
        {
            m_nDirId = nDirId;
            m_ChapterInfo.strChapterName = strChapterName;
        }

        public List<CLBBillDirectory> GetChildChapter()
        {
            return m_vChildChapter;
        }

        public int GetChapterDirId()
        {
            return m_nDirId;
        }

        public SChapterInfo GetChapterInfo()
        {
            return m_ChapterInfo;
        }

        public List<SLBBillData> GetQuota()
        {
            return m_vQuota;
        }

        /// <summary>
        /// Checks this node first, then recurses into each child in insertion order. The first
        /// match wins, and null means the id is not in this subtree.
        /// </summary>
        public CLBBillDirectory GetChapterById(int nDirId)
        {
            if (m_nDirId == nDirId)
            {
                return this;
            }

            foreach (var item in m_vChildChapter)
            {
                CLBBillDirectory chapter = item.GetChapterById(nDirId);
                if (null != chapter)
                {
                    return chapter;
                }
            }
            return null;
        }
    }
}
