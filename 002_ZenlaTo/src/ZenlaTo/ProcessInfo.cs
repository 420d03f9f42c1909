/*
 * A plain holder for process and thread values, each starting at zero.
 */
namespace ZenlaTo
{
  public class ProcessInfo
  {
    //process structure
    public int Process;
    public int Thread;
    public int ProcessID;
    public int ThreadID;
    public ProcessInfo(){}
  }
}
