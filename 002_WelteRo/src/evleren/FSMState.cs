/*
 * Base for one state of a generic state machine. RegisterState stores the entity of type T that
 * the state acts on. Enter, Execute, LateExecute and Exit do nothing unless overridden, and
 * StateID throws ArgumentException unless a subclass overrides it.
 */
using System;
namespace evleren
{
    public class FSMState<T, U>
    {
        //武将实体
        protected T entity;

        //实体注册状态
        public void RegisterState(T entity)
        {
            this.entity = entity;
        }

        //状态ID
        public virtual U StateID
        {
            get
            {
                throw new ArgumentException("State ID not spicified in child class");
            }
        }

        //进入状态
        public virtual void Enter()
        {
            return;
        }

        //状态持续时
        public virtual void Execute()
        {
            return;
        }

        //获取结果状态
        public virtual void LateExecute()
        {
            return;
        }

        //退出状态
        public virtual void Exit()
        {
            return;
        }
    }
}
