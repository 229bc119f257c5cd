// Lua bridge: the code's LuaInterface types are NLua's.
global using LuaState = NLua.Lua;
global using LuaFunction = NLua.LuaFunction;
global using LuaTable = NLua.LuaTable;
