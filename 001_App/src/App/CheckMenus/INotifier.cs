/*
 * A listener contract that registers and removes EventHandler<object> callbacks and has a Notify
 * method taking any object.
 */
using System;

namespace App.CheckMenus
{
  public interface INotifier
  {
    void AddListener(EventHandler<object> handler);

    void RemoveListener(EventHandler<object> handler);

    void Notify(object value);
  }
}
