/*
 * Plain data with no logic: an enum of user kinds, and a class of public fields for the signed-in
 * user's names, kind, service count, online flag and service details.
 */
namespace FenteTec
{
    /// <summary>
    /// 用户类型
    /// </summary>
    public enum LB_USER_TYPE
    {
        UNKNOW_USER,
        PERSON_USER,
        CORP_USER
    }

    /// <summary>
    /// 当前登录用户信息，由UM_LBUSERINFO_CHANGED消息填写
    /// </summary>
    public class Lb_UserInfo
    {
        public string strNickName;
        public string strUserName;
        public LB_USER_TYPE nUserType;
        public uint nServiceCount;
        public bool bOnlineService;
        public string strVipServiceDetail;
        public string strCorpServiceDetail;
    }
}
