using System;

namespace FSLib.IOHelper.Storage
{
    /// <summary> 结构化存储元素类型 </summary>
    public enum StgElementType
    {
        /// <summary> 存储 </summary>
        Storage = 1,

        /// <summary> 流 </summary>
        Stream = 2,

        /// <summary> 锁定字节 </summary>
        LockBytes = 3,

        /// <summary> 属性 </summary>
        Property = 4,
    }

    /// <summary> STGC 常量，STGM_SIMPLE 和STGM_DIRECT是不能合并用的 </summary>
    public enum StgcMode : uint
    {
        /// <summary> 缺省 </summary>
        Default = 0x0,

        /// <summary> 覆盖原有数据 </summary>
        OverWrite = 0x1,

        /// <summary> 如果目标文件存在，且饿和当前打开文件有相同的保存时间，那么保存成功 </summary>
        OnlyIfCurrent = 0x2,

        /// <summary> 保存并更新主体，但是不要更新原始的源母体 </summary>
        DangerouslyCommitmerelyToDiskCache = 0x04,
    }

    /// <summary>
    /// Raw COM values for IStorage move and stat calls. Within each group the values are
    /// alternatives, not bits to combine.
    /// </summary>
    internal static class StorageConst
    {
        /// <summary>
        /// MOVE deletes the source element once it has been copied, while COPY keeps it.
        /// </summary>
        public const uint STGMOVE_MOVE = 0;//移动
        public const uint STGMOVE_COPY = 1;//复制
        /// <summary>
        /// Pass exactly one of 0, 1 or 2.
        /// </summary>
        public const uint STGMOVE_SHALLOWCOPY = 2; //副本

        /// <summary> 装饰信息 </summary>
        public const uint STATFLAG_DEFAULT = 0;//装饰信息
        /// <summary>
        /// With DEFAULT the returned name must be freed by the caller. NONAME leaves the name
        /// unset, so there is nothing to free.
        /// </summary>
        public const uint STATFLAG_NONAME = 1; //无名字
        public const uint STATFLAG_NOOPEN = 2;//不打开
    }

    /// <summary> 结构化存储创建模式 </summary>
    public enum StorageCreateMode : uint
    {
        /// <summary> 创建一个可以包含多个对象的文件 </summary>
        Create = 0x00001000,

        /// <summary> 在原文件处创建新文件，可以使用同样的转换格式 </summary>
        Convert = 0x00020000,

        /// <summary> 如果文件已经存在，由底层格式决定如何操作 </summary>
        FailIfThere = 0x0, //If the file already has a storage object, the underlying structured storage implementation decides what to do. 

        /// <summary> The underlying file-based implementation of IStorage will support 
        /// the DeleteOnRelease flag. This flag should be set at the last 
        /// opening of the IStorage object, at which time the file will be deleted when 
        /// it is released. 
        /// It is ignored for STGFMT_DOCFILE.
        /// </summary>
        DeleteOnRelease = 0x04000000,
    }

    /// <summary> 结构化存储读取方式，可以和共享模式一起使用 </summary>
    public enum StorageReadWriteMode : uint
    {
        /// <summary> 以只读方式创建它，用于IStorage对象使用 </summary>
        Read = 0x00000000,

        /// <summary> 以写属性方式创建，不能用于IStorage 对象 </summary>
        Write = 0x00000001,

        /// <summary> 以可读可写方式创建它，用于IStorage对象使用 </summary>
        ReadWrite = 0x00000002,
    }

    /// <summary> 结构化存储共享模式 </summary>
    public enum StorageShareMode : uint
    {
        /// <summary> 打开的对象能被其它对象访问，既能读又能写 </summary>
        ShareDenyNone = 0x00000040,

        /// <summary> 打开的对象不能被读取，但可以被写入 </summary>
        ShareDenyRead = 0x00000030,

        /// <summary>打开的对象不能被写入，但是可以读取 </summary>
        ShareDenyWrite = 0x00000020,

        /// <summary> 禁止其它程序访问，既不能读也不能写 </summary>
        ShareExclusive = 0x00000010,
    }

    /// <summary> 结构化存储事务模式 </summary>
    public enum StorageTransactedMode : uint
    {
        /// <summary> 对磁盘直接操作，当IStorage 对象调用Commit 后，所有操作将被永久保存 </summary>
        Direct = 0x00000000,

        /// <summary> 事务操作，当IStorage 对象调用Commit 后，只有在调用flush 方法后操作才被永久保存，依赖于raw 的性能，可以用于存储对性能要求比较高的应用 </summary>
        Transacted = 0x00010000,
    }
}
