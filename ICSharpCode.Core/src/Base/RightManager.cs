/*
 * Caches one rights provider built from the add-in tree path /Workspace/Rights and hands it out as
 * IRight. Init builds it on the first call. Login calls Init and then passes the credentials to
 * the provider. RightInfo only reads the cache, so it is null until Init or Login has run.
 */
using System;
using ICSharpCode.Core;

namespace Base
{
    public static class RightManager
    {
        #region 公共方法
        #region Init 初始化权限类

        /// <summary>
        /// 初始化权限类
        /// </summary>
        /// <returns>返回权限控制类，如果权限不存在，返回null</returns>
        public static IRight Init()
        {
            // A null build result leaves the field null, so the next call tries the build again.
            if (rightProvider == null)
            {
                try
                {
                    rightProvider = AddInTree.BuildItem("/Workspace/Rights", null);
                }
               catch (TreePathNotFoundException ex)
                {
                    throw new Exception("权限模块配置错误！[/Workspace/Rights]", ex);
                }
            }
            // If the built object is not an IRight, the field still keeps it, but this and
            // RightInfo return null.
            return rightProvider as IRight;
        }


        public static IRight Login(string userId, string userName, string password)
        {
            Init();
            if (rightProvider == null)
            {
                throw new NullReferenceException("初始化权限管理对象错误！请与技术支持人员或管理员联系！");
            }
            // A provider of another type gets no credentials, and the caller receives null instead
            // of an exception.
            if (rightProvider is IRight)
            {
                (rightProvider as IRight).Login(userId, userName, password);
                return rightProvider as IRight;
            }
            else
                return null;

        }
        #region IRight 属性
        public static IRight RightInfo
        {
            get
            {
                return (rightProvider as IRight);
            }
        }
        #endregion
        #endregion

        #endregion

        #region 成员变量
        private static object rightProvider = null;
        #endregion
    }
}
