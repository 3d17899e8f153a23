// Stand-in for tolua#'s generated DelegateFactory (global, as the wraps name it): a C# delegate of
// the asked type whose call runs the Lua function, with the delegate's arguments passed to Lua and
// the function's first result converted to the delegate's return type.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using LuaInterface;

public static class DelegateFactory
{
    private static readonly MethodInfo call = typeof(LuaFunction).GetMethod("Call");
    private static readonly MethodInfo firstResult = typeof(DelegateFactory).GetMethod("FirstResult", BindingFlags.NonPublic | BindingFlags.Static);

    public static Delegate CreateDelegate(Type t, LuaFunction func)
    {
        if (func == null)
        {
            return null;
        }
        MethodInfo invoke = t.GetMethod("Invoke");
        ParameterExpression[] ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
        Expression args = Expression.NewArrayInit(typeof(object), ps.Select(p => (Expression)Expression.Convert(p, typeof(object))));
        Expression body = Expression.Call(Expression.Constant(func), call, args);
        if (invoke.ReturnType != typeof(void))
        {
            body = Expression.Convert(Expression.Call(firstResult, body, Expression.Constant(invoke.ReturnType, typeof(Type))), invoke.ReturnType);
        }
        return Expression.Lambda(t, body, ps).Compile();
    }

    private static object FirstResult(object[] results, Type type)
    {
        return ToLua.ChangeType(results != null ? results[0] : null, type);
    }
}
