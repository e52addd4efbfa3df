using System;

namespace Base
{
    /// <summary>
    /// 权限接口，表示一权限控制条件集。<br></br>
    /// 接口针对子项目、模块、操作定义了访问控制接口。
    /// </summary>
    public interface IRight
    {
        /// <summary>
        /// 满足权限需要的全部条件
        /// </summary>
        /// <param name="progCode"></param>
        /// <param name="progName"></param>
        /// <param name="moduleCode"></param>
        /// <param name="moduleName"></param>
        /// <param name="opCode"></param>
        /// <param name="opName"></param>
        /// <returns></returns>
        string HasRight(string progCode, string progName, string moduleCode, string moduleName, string opCode, string opName);
        /// <summary>
        /// 满足权限的模块判断和操作判断
        /// </summary>
        /// <param name="moduleCode"></param>
        /// <param name="moduleName"></param>
        /// <param name="opCode"></param>
        /// <param name="opName"></param>
        /// <returns></returns>
        string HasRight(string moduleCode, string moduleName, string opCode, string opName);
        /// <summary>
        /// 满足权限的模块判断
        /// </summary>
        /// <param name="moduleCode"></param>
        /// <param name="moduleName"></param>
        /// <returns></returns>
        string HasRight(string moduleCode, string moduleName);

        /// <summary>
        /// 只判断模块权限
        /// </summary>
        /// <param name="moduleCode"></param>
        /// <returns></returns>
        string HasModule(string moduleCode);

        #region 通用权限判断属性
        string UserId { get;}
        string UserName { get; }
        string Password { get;}
        DateTime LoginTime { get;}

        void Login(string userId, string userName, string password);
        #endregion

    }
}
