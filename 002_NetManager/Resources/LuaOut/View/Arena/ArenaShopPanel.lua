-- The ArenaShop panel.
ArenaShopPanel = {}
