using ICSharpCode.Core;
using System.Windows.Forms;

namespace Base
{
    /// <summary>
    /// 权限信息类，用于传递权限参数
    /// </summary>
    public abstract class RightInfo
    {
        /// <summary>
        /// 子项目代码
        /// </summary>
        public string AppCode;
        /// <summary>
        /// 子项目名称
        /// </summary>
        public string AppName;
        /// <summary>
        /// 模块代码，如文件管理
        /// </summary>
        public string ModuleCode;
        /// <summary>
        /// 模块名称
        /// </summary>
        public string ModuleName;
        /// <summary>
        /// 操作代码，如针对文件的多种操作_add
        /// </summary>
        public string OpCode;
        /// <summary>
        /// 操作名称
        /// </summary>
        public string OpName;
    }
    /// <summary>
    /// 一个基本的权限信息类
    /// </summary>
    public class BaseRightInfo : RightInfo
    {
        /// <summary>
        /// 构造函数，使用模块代码、模块名称、操作代码、操作名称构造权限信息
        /// </summary>
        /// <param name="moduleCode"></param>
        /// <param name="moduleName"></param>
        /// <param name="opCode"></param>
        /// <param name="opName"></param>
        public BaseRightInfo(string moduleCode, string moduleName, string opCode, string opName)
            : this("01", "安全监督程序2.0", moduleCode, moduleName, opCode, opName)
        { }
        /// <summary>
        /// 构造函数，使用模块、子项目、操作信息构造权限信息
        /// </summary>
        /// <param name="progCode"></param>
        /// <param name="progName"></param>
        /// <param name="moduleCode"></param>
        /// <param name="moduleName"></param>
        /// <param name="opCode"></param>
        /// <param name="opName"></param>
        public BaseRightInfo(string progCode, string progName, string moduleCode, string moduleName, string opCode, string opName)
        {
            base.AppCode = progCode;
            base.AppName = progName;
            base.ModuleCode = moduleCode;
            base.ModuleName = moduleName;
            base.OpCode = opCode;
            base.OpName = opName;

        }
        /// <summary>
        /// 产生一个当前对象的拷贝
        /// </summary>
        /// <returns></returns>
        public BaseRightInfo Copy()
        {
            return new BaseRightInfo(base.AppCode, base.AppName, base.ModuleCode, base.ModuleName, base.OpCode, base.OpName);
        }
    }


}
