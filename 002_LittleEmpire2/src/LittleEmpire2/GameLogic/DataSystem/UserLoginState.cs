/*
 * Login flow states for tourists, registered users and switched accounts, server list queries and
 * the final login paths.
 */
using ProtoBuf;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public enum UserLoginState
    {
        /// <summary>
        /// eNull is 0 and the default value, so a state that was never set reads as eNull.
        /// </summary>
        eNull,
        eNewTourist,                                //全新游客 -> 游客新建档
        eTouristHaveLocalRecord,                    //游客已建过新档 -> 游客登入
        eNewRegisterUser,                           //全新的注册用户 -> 游客过渡登入

        eSwitchedAccountHaveLocalRecord,            //本地已经切换过用户账号 -> 由本地账号直接登入
        eLocalAccountSwitchServer,                  //本地已经切换过用户账号，但要切换服务器
        eSwitchNewAccount,                          //利用现有ID切换至其他用户账号 
        eSwitchAccountHaveLocalRecord,              //本地已经切换过用户账号，而要切换至其他账户

        /// <summary>
        /// These server list states sit between the account switch states and the login states;
        /// members are numbered by position, so inserting one shifts the numbers of every member
        /// after it.
        /// </summary>
        eAskingServerListForSwitchedAccount,        //询问已注册账户的服务器列表
        eHaveToSetNewAccountServerList,             //必需选择新账户的服务器列表

        eNewAccountHaveNoUsedServer,                //无用过的服务器时使用
        eAskingGlobalServerList,                    //询问全局服务器列表 ->选择设备

        eHaveToSetGlobalServerList,                 //新的用户必需选择服务器
        eCompleteRegister,                          //全新的注册账户

        eLoginWithCatchedData,                      //已切过账户等，由catch中的数据直接登入
        eLoginOldAccountWithSwitchedServer          //已切过账户， 切换至新服务器权限验证
    }
}
